namespace WELTERIX.Tools.Web
{
	/// <summary>
	/// One member per WELTERIX.Definition.OutputFormat_Values format, with the same numbers.
	/// </summary>
	public enum ContentType_Values
	{
		[Metadata(HttpContentType = "application/vnd.ms-excel", IsBinary = true)]
		XLS = 0,
		[Metadata(HttpContentType = "text/csv")]
		CSV = 1,
		[Metadata(HttpContentType = "text/xml")]
		XML = 2,
		[Metadata(HttpContentType = "application/pdf", IsBinary = true)]
		PDF = 3,
		[Metadata(HttpContentType = "text/csv; charset=us-ascii")]
		CSV_Ascii = 4,
		[Metadata(HttpContentType = "application/json")]
		JSON = 5,
	}
}

/*
 * Cuts a string to at most maxLength characters and turns null or empty input into an empty
 * string.
 */
namespace WELTERIX.Tools
{
	public static class StringExt
	{
		#region General
		public static string Truncate(this string str, int maxLength)
		{
			if (string.IsNullOrEmpty(str)) return string.Empty;

			return str.Length > maxLength ? str.Substring(0, maxLength) : str;
		}
		#endregion
	}
}

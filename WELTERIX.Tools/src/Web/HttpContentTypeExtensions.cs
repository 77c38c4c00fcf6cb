/*
 * Maps each ContentType_Values member to a MIME string and a text/binary flag, read by reflection
 * from a MetadataAttribute on the enum field. Members without the attribute fall back to their
 * name, count as text and not binary.
 */
using System;
using System.Web;

namespace WELTERIX.Tools.Web
{
	public static class HttpContentTypeExtensions
	{
		private static MetadataAttribute GetMetadata(ContentType_Values ct)
		{
			// A value with no named member (ToString gives a number) finds no member here, so the
			// fallbacks apply.
			var memInfo = ct.GetType().GetMember(ct.ToString());
			if (memInfo == null || memInfo.Length == 0) return null;
			var attrs = memInfo[0].GetCustomAttributes(typeof(MetadataAttribute), false);
			if (attrs == null || attrs.Length == 0) return null;

			return attrs[0] as MetadataAttribute;
		}

		public static void SetHeader(this HttpResponse res, ContentType_Values ct)
		{
			res.ContentType = ct.ToHttpContentTypeString();
		}

		public static string ToHttpContentTypeString(this ContentType_Values ct)
		{
			return GetMetadata(ct)?.HttpContentType ?? ct.ToString();
		}
		public static bool IsText(this ContentType_Values ct)
		{
			return GetMetadata(ct)?.IsText ?? true;
		}
		public static bool IsBinary(this ContentType_Values ct)
		{
			return GetMetadata(ct)?.IsBinary ?? false;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	internal class MetadataAttribute : Attribute
	{
		public MetadataAttribute()
		{
			HttpContentType = "text/plain";
			IsText = true;
		}

		public string HttpContentType { get; set; }

		public bool IsText { get; set; }
		/// <summary>
		/// IsBinary is the inverse view of IsText. If both are set in one attribute usage, the
		/// later assignment decides.
		/// </summary>
		public bool IsBinary { get => !IsText; set => IsText = !value; }

	}
}

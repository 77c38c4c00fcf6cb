/*
 * HttpRequest extensions that detect AJAX calls, read the client IP, and find the posted form
 * value of a WebControl even when its posted name differs in the naming-container prefix.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

namespace WELTERIX.Tools.Web
{
	public static class HttpRequestHelper
	{
		public static bool IsAjaxRequest(this HttpRequest request)
		{
			if (request == null) { throw new ArgumentNullException("request"); }
			// The request indexer also searches query string, form, cookies and server variables,
			// so the marker is accepted from any of those or from the header.
			return request["X-Requested-With"] == "XMLHttpRequest" || (request.Headers != null && request.Headers["X-Requested-With"] == "XMLHttpRequest");
		}

		public static string ClientIPString(this HttpRequest request)
		{
			var ipAnon = request.ServerVariables["REMOTE_ADDR"];
			return ipAnon.Split(new char[] { ',' })[0].Trim();
		}

		public static System.Net.IPAddress ClientIPAddress(this HttpRequest request)
		{
			return System.Net.IPAddress.Parse(request.ClientIPString());
		}

		private static string GetControlUniqueID(this HttpRequest request, WebControl control)
		{
			var result = request[control.UniqueID];
			if (!string.IsNullOrEmpty(result)) return control.UniqueID;

			// An empty or missing value under the exact ID falls through to a suffix search. For
			// example, "ctl00$Main$txtName" searches for "$txtName", so posted key
			// "ctl01$Other$txtName" matches. The first matching key in form order wins; an ID
			// without '$' gives null.
			var separatorIndex = control.UniqueID.LastIndexOf('$');
			if (separatorIndex < 0) return null;
			var uniqueIDSearch = control.UniqueID.Substring(separatorIndex);

			foreach (var key in request.Form.Keys)
			{
				var keyStr = key.ToString();
				if (keyStr.EndsWith(uniqueIDSearch))
					return keyStr;
			}

			return null;
		}

		public static string GetControlPostBackValue(this HttpRequest request, WebControl control)
		{
			var uniqueID = request.GetControlUniqueID(control);
			return uniqueID != null ? request[uniqueID] : null;
		}
	}
}

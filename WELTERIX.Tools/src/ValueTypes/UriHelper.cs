/*
 * Extension helpers that read the subdomain of a DNS host name and percent-escape or fully
 * unescape strings.
 */
using System;

namespace WELTERIX.Tools.ValueTypes
{
    public static class UriHelper
    {
        public static string GetSubDomain(this Uri uri)
        {
            if (uri.HostNameType == UriHostNameType.Dns)
            {
                string host = uri.Host;
                // With more than two labels, the text before the second-to-last dot is returned:
                // "a.b.example.com" gives "a.b".
                if (host.Split(new[] { '.' }).Length > 2)
                {
                    int last = host.LastIndexOf(".");
                    int second = host.LastIndexOf(".", last - 1);
                    return host.Substring(0, second);
                }
            }

            // IP-address hosts and two-label hosts such as "example.com" give null.
            return null;
        }
        public static string EscapeString(this string str)
        {
            return Uri.EscapeDataString(str);
        }
        public static string UnescapeString(this string str)
        {
            var unescaped = Uri.UnescapeDataString(str);
            string previous;
            // Unescaping repeats until the text stops changing, so doubly encoded "%2541" becomes
            // "%41" and then "A".
            do
            {
                previous = unescaped;
                unescaped = Uri.UnescapeDataString(unescaped);
            }
            while (unescaped != previous);
            return unescaped;
        }
    }
}

using System.Configuration;

namespace WELTERIX.JA.OEM
{
    /// <summary>
    /// The brands the product is sold under. Settings per brand are keyed by its number.
    /// </summary>
    public enum OEMEnum
    {
    }

    public static class OEMHandler
    {
        public static class Manager
        {
            public enum OEMName
            {
                Domain,
                WebDomain
            }

            /// <summary>
            /// Reads the application setting "{name}_OEMID_{(int)oem}", e.g. "WebDomain_OEMID_0";
            /// null when it is absent.
            /// </summary>
            public static string Get(OEMName name, OEMEnum oem)
            {
                return ConfigurationManager.AppSettings[string.Format("{0}_OEMID_{1}", name, (int)oem)];
            }
        }
    }
}

/*
 * Exposes values from the appSettings section of the application's configuration as static
 * properties, grouped into nested classes by area. Each property looks up its key on every access
 * through one of three private helpers, which return null, -1 or a default when a key is absent or
 * unparsable. The nested Vars class holds the key names, and some of them are format patterns
 * filled with an index or an OEM number. The URL helpers combine settings with values from
 * OEMHandler.Manager, and DB builds its connection list by scanning numbered keys.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace DalleVo.JetAdvice.Common
{
	[System.Obsolete("Use EF.Tools.Configuration.AppSettings instead")]
	public class jaAppSettings
	{
		/// <summary>
		/// Returns null when the key is not present, so callers can tell a missing key from an
		/// empty value.
		/// </summary>
		private static string GetString(string name)
		{
			return ConfigurationManager.AppSettings[name];
		}

		/// <summary>
		/// Returns -1 both for a missing key and for text that is not an integer, so a configured
		/// -1 cannot be told apart from an absent one.
		/// </summary>
		private static int GetInt(string name)
		{
			int result;
			if (!int.TryParse(GetString(name), out result)) { return -1; }
			return result;
		}

		/// <summary>
		/// bool.TryParse accepts only "true" or "false" in any letter case, so a value such as "1"
		/// or "yes" also yields defaultValue.
		/// </summary>
		private static bool GetBool(string name, bool defaultValue = false)
		{
			bool result;
			if (!bool.TryParse(GetString(name), out result)) { return defaultValue; }
			return result;
		}

		/// <summary>
		/// Key names as they appear in the configuration file; the fields are static but not
		/// readonly.
		/// </summary>
		class Vars
		{
            public static string SMTP_HOST = "SMTPHost";
            public static string SMTP_PORT = "SMTPPort";
            public static string SMTP_USERNAME = "SMTPUserName";
            public static string SMTP_PASSWPRD = "SMTPPassword";
			
            public static string EMAIL_DEFAULT_SENDER  = "EmailDefaultSender";
            public static string EMAIL_DEFAULT_RECEIVER = "EmailDefaultReceiver";
            public static string EMAIL_REPORTING_SENDER = "EmailReportingSender";
            public static string EMAIL_REPORTING_RECEIVER = "EmailReportingReceiver";
            public static string EMAIL_EXCEPTION_RECEIVER = "EmailExceptionReceiver";
            public static string EMAIL_NEWSLETTER_SUBSCRIBE = "EmailNewsletterSubscribe";
            public static string EMAIL_EF_ARKIV           = "EmailEFArchive";

			public static string DIR_TMP          = "DirTmp";
			public static string DIR_APP          = "DirApp";
			public static string DIR_TESTAPP      = "DirTestapp";
            public static string DIR_REPORTS      = "DirReports";
            public static string DIR_IMAGES       = "DirImages";
			public static string DIR_DOWNLOADS    = "DirDownloads";
		    public static string DIR_LANDINGPAGE  = "DirLandingPage";
			public static string DIR_DR_COMMUNICATION = "DirDRCommunication";

			public static string PATH_LOG_FILES   = "PathLogFiles";
			public static string PATH_LOG_LINQ    = "PathLogLINQ";

			public static string URL_APP          = "UrlApp";
			public static string URL_REPORTING    = "UrlReporting";
			public static string URL_REPORTING_OVERRIDE = "UrlReportingOverride";
            /// <summary>
            /// The {0} is filled with the OEM's integer value, so OEM 3 reads the key
            /// "UrlReportingOverride_OEMID_3".
            /// </summary>
            public static string URL_REPORTING_OVERRIDE_OEMID = "UrlReportingOverride_OEMID_{0}";

            /// <summary>
            /// The {0} is filled with a running index, giving "connection0", "connection1" and so
            /// on.
            /// </summary>
            public static string CONNECTION_I = "connection{0}";

            public static string FLAG_LINQ_USE_STRINGWRITER_AS_LOG = "LINQ_UseStringWriterAsLog";

            public static string REPORT_RUNNER_THREAD_SLEEP_SEC_PER_CYCLE = "ReportRunnerThreadSleepSecPerCycle";
            public static string REPORT_RUNNER_REPORTS_PER_DB_PER_CYCLE = "ReportRunnerReportsPerDbPerCycle";
            public static string REPORT_RUNNER_MINUTES_BEFORE_RETRY = "ReportRunnerMinutesBeforeRetry";
            public static string REPORT_RUNNER_MILISECONDS_BETWEEN_HTTP_REQUESTS = "ReportRunnerMilisecondsBetweenHttpRequests";
            public static string REPORT_RUNNER_2 = "ReportRunner";
            public static string REPORT_RUNNER_3 = "ReportRunner";

		}

		[Obsolete("Use EF.Tools.Configuration.AppSettings.Smtp instead")]
		public class Smtp
		{
			public static string Host	  { get { return GetString(Vars.SMTP_HOST); } }
			/// <summary>
			/// Yields -1 when SMTPPort is missing or not a number.
			/// </summary>
			public static int Port		  { get { return GetInt(Vars.SMTP_PORT); } }
			public static string UserName { get { return GetString(Vars.SMTP_USERNAME); } }
			public static string Password { get { return GetString(Vars.SMTP_PASSWPRD); } }
		}

		[Obsolete("Use EF.Tools.Configuration.AppSettings.Email instead")]
		public class Email
		{
            /// <summary>
            /// Marked Obsolete with error set to true, so any code that references this property
            /// fails to compile.
            /// </summary>
            [Obsolete("Use OEMHandler", true)]
            public static string DefaultSender    { get { return GetString(Vars.EMAIL_DEFAULT_SENDER); } }
			public static string DefaultReceiver  { get { return GetString(Vars.EMAIL_DEFAULT_RECEIVER); } }
			[Obsolete("Use OEMHandler", true)]
			public static string ReportingSender  { get { return GetString(Vars.EMAIL_REPORTING_SENDER); } }
			public static string ReportingReceiver{ get { return GetString(Vars.EMAIL_REPORTING_RECEIVER); } }
			public static string NewsletterSubscribe { get { return GetString(Vars.EMAIL_NEWSLETTER_SUBSCRIBE); } }
			public static string EFArkiv          { get { return GetString(Vars.EMAIL_EF_ARKIV); } }
			public static string Exception        { get { return GetString(Vars.EMAIL_EXCEPTION_RECEIVER); } }
		}

		[Obsolete("Use EF.Tools.Configuration.AppSettings.Dir instead")]
		public class Dir
		{
			public static string Temporary  { get { return GetString(Vars.DIR_TMP); } }
			public static string App        { get { return GetString(Vars.DIR_APP); } }
			public static string Testapp    { get { return GetString(Vars.DIR_TESTAPP); } }
			public static string Reports    { get { return GetString(Vars.DIR_REPORTS); } }
			public static string Images     { get { return GetString(Vars.DIR_IMAGES); } }
			public static string Downloads  { get { return GetString(Vars.DIR_DOWNLOADS); } }
            public static string LandingPage { get { return GetString(Vars.DIR_LANDINGPAGE); } }
			public static string DR_Communication { get { return GetString(Vars.DIR_DR_COMMUNICATION); } }
		}

		[Obsolete("Use EF.Tools.Configuration.AppSettings.Path instead")]
		public class Path
		{
			[Obsolete("Use EF.Tools.Configuration.AppSettings.Path.Log instead")]
			public class Log
			{
				public static string FilesDir { get { return GetString(Vars.PATH_LOG_FILES); } }
				public static string LINQ     { get { return GetString(Vars.PATH_LOG_LINQ); } }
			}
		}

		[Obsolete("Use EF.Tools.Configuration.AppSettings.URL instead")]
		public class URL
		{
			/// <summary>
			/// The cache is never cleared and is keyed by the lower-cased host. It is shared by all
			/// callers, so it is a ConcurrentDictionary.
			/// </summary>
			static System.Collections.Concurrent.ConcurrentDictionary<string, string> requestUrlHostToDomain = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

			public static string Domain(string requestUrlHost)
			{
                requestUrlHost = requestUrlHost.ToLower();

				// Entries are never removed, so a key that is present stays present between the
				// check and the read; two threads computing the same host store the same value.
				if (requestUrlHostToDomain.ContainsKey(requestUrlHost)) { return requestUrlHostToDomain[requestUrlHost]; }

				string domain;
				var split = requestUrlHost.Split('.');
				if (split.Length <= 2)
				{
					domain = requestUrlHost;
				}
				else
				{
					domain = split[split.Length-2]+"."+split[split.Length-1];
				}

				requestUrlHostToDomain[requestUrlHost] = domain;

				return domain;
			}

			/// <summary>
			/// Looks up the OEM's domain through OEMHandler.Manager and reduces it to two labels
			/// with the overload above.
			/// </summary>
			public static string Domain(WELTERIX.JA.OEM.OEMEnum oem)
			{
				return Domain(WELTERIX.JA.OEM.OEMHandler.Manager.Get(WELTERIX.JA.OEM.OEMHandler.Manager.OEMName.Domain, oem));
			}


			/// <summary>
			/// The UrlApp setting is used as a format string, so its {0} placeholder receives the
			/// domain; without a placeholder the setting is returned unchanged.
			/// </summary>
			private static string App(string domain)
			{
				return string.Format(GetString(Vars.URL_APP), domain);
			}

			/// <summary>
			/// Uses the OEM's WebDomain entry, not its Domain entry, and does not reduce it to two
			/// labels.
			/// </summary>
			public static string App(WELTERIX.JA.OEM.OEMEnum oem)
			{
				return App(WELTERIX.JA.OEM.OEMHandler.Manager.Get(WELTERIX.JA.OEM.OEMHandler.Manager.OEMName.WebDomain, oem));
			}


			private static string Reporting(string domain)
			{
				return string.Format(GetString(Vars.URL_REPORTING), domain);
			}

            /// <summary>
            /// Resolves in order: a per-OEM override key, then the global UrlReportingOverride,
            /// then the UrlReporting pattern filled with the OEM's WebDomain. Only a missing key
            /// (null) falls through, so an override set to an empty string is returned as is.
            /// </summary>
            public static string Reporting(WELTERIX.JA.OEM.OEMEnum oem)
			{
                string url = GetString(string.Format(Vars.URL_REPORTING_OVERRIDE_OEMID, (int)oem));
			    if (url != null) { return url; }

                url = GetString(Vars.URL_REPORTING_OVERRIDE);
			    if (url != null) { return url; }

                return Reporting(WELTERIX.JA.OEM.OEMHandler.Manager.Get(WELTERIX.JA.OEM.OEMHandler.Manager.OEMName.WebDomain, oem));
			}
		}

		[Obsolete]
		public class DB
		{
			[Obsolete("Use Database.jaDatabase instead")]
			public class ConnectionInfo
			{
				public string ConnectionString { get; set; }
				public string DBName { get; set; }
				public string Name { get; set; }
			}

			[Obsolete("Use Database.jaDatabases instead")]
            public static List<ConnectionInfo> ConnectionInfos
            {
                get
                {
                    List<ConnectionInfo> result = new List<ConnectionInfo>();

                    int index = 0;
                    int numberOfNullIndexes = 0;

                    // The scan stops after four consecutive indexes are missing or empty. For
                    // example, with connection0 and connection4 set, indexes 1 to 3 raise the
                    // counter to 3, index 4 resets it and is added, and indexes 5 to 8 end the
                    // loop. A gap of four or more hides any later keys.
                    while (numberOfNullIndexes <= 3)
                    {
                        string connStr = GetString(string.Format(Vars.CONNECTION_I, index));
                        if (string.IsNullOrEmpty(connStr))
                        {
                            numberOfNullIndexes++;
                        }
                        else
                        {
                            // A found key resets the gap counter, so the tolerated gap is counted
                            // from the most recent entry.
                            numberOfNullIndexes = 0;

                            string name = null;
                            var dbName = connStr;
                            const string searchValue = "Initial Catalog=";
                            const string endValue = ";";
                            // The search is case-sensitive, so a connection string written with
                            // "initial catalog=" is not parsed and keeps its full text as DBName.
                            int start = dbName.IndexOf(searchValue);
                            // A catalog without a trailing ";" is left unparsed: DBName is then the
                            // whole connection string and Name is null.
                            if (start >= 0)
                            {
                                start += searchValue.Length;
                                var end = dbName.IndexOf(endValue, start);
                                // When the prefix is found, end is always past start, so this
                                // check fails only when no ";" follows the catalog name.
                                if (end > 0)
                                {
                                    dbName = dbName.Substring(start, end - start);

                                    // The underscore form is removed first. "AgentClient_NO"
                                    // becomes "NO" and a bare "AgentClient" becomes "DK". In the
                                    // reverse order "AGENTCLIENT_NO" would become "DK_NO".
                                    name = dbName.ToUpper().Replace("AGENTCLIENT_", "").Replace("AGENTCLIENT", "DK");
                                }
                            }

                            result.Add(new ConnectionInfo() { ConnectionString = connStr, DBName = dbName, Name = name });
                        }

                        index++;
                    }

                    return result;
                }
            }
		}

		[Obsolete("Use EF.Tools.Configuration.AppSettings.Flag instead")]
		public class Flag
		{
			[Obsolete("Use EF.Tools.Configuration.AppSettings.Flag.Log instead")]
			public class Log
			{
				/// <summary>
				/// Is false unless the setting parses as true.
				/// </summary>
				public static bool UseStringWriterAsLog { get { return GetBool(Vars.FLAG_LINQ_USE_STRINGWRITER_AS_LOG); } }
			}
		}

		[Obsolete("Create in EF.Tools.Configuration.AppSettings.ReportRunner")]
		public class ReportRunner
		{
			/// <summary>
			/// Each of these returns -1 when its key is missing or not an integer, so callers must
			/// handle that value before using it as a count or duration.
			/// </summary>
			public static int ThreadSleepSecPerCycle { get { return GetInt(Vars.REPORT_RUNNER_THREAD_SLEEP_SEC_PER_CYCLE); } }
			public static int ReportsPerDBPerCycle   { get { return GetInt(Vars.REPORT_RUNNER_REPORTS_PER_DB_PER_CYCLE); } }
			public static int MinutesBeforeRetry     { get { return GetInt(Vars.REPORT_RUNNER_MINUTES_BEFORE_RETRY); } }	
			public static int MilisecondsBetweenHttpRequests { get { return GetInt(Vars.REPORT_RUNNER_MILISECONDS_BETWEEN_HTTP_REQUESTS); } }
		}
	}
}

/*
 * Checks the shared settings helpers: the currency tables, the connection list and report-cycle
 * number read from configuration, and the URL builders with their override keys. The URL overrides
 * are read in a second AppDomain with its own configuration file, and the results come back
 * through that domain's data slots.
 */
#pragma warning disable CS0618 // jaAppSettings is marked obsolete
using System;
using System.IO;
using System.Linq;
using DalleVo.JetAdvice.Common;
using WELTERIX.JA.OEM;
using Xunit;

namespace JetAdvice.Tests.Common
{
    public class AppSettingsTests
    {
        [Fact]
        public void CurrenciesSplitIntoPopularAndNotPopular()
        {
            // The 34 currencies split into 3 popular and 31 not popular. The check two lines down
            // makes sure no code is in both or in neither, since != on the two ContainsKey results
            // is true only when exactly one of them holds.
            Assert.Equal(34, Currencies.All.Count);
            Assert.Equal(new[] { "EUR", "GBP", "USD" }, Currencies.Popular.Keys.OrderBy(k => k));
            Assert.Equal(31, Currencies.NotPopular.Count);
            Assert.True(Currencies.All.Keys.All(k => Currencies.Popular.ContainsKey(k) != Currencies.NotPopular.ContainsKey(k)));
            Assert.Equal("Swedish Krona", Currencies.All["SEK"].Name);
            // Keys are matched by case, so the lowercase code is absent.
            Assert.False(Currencies.All.ContainsKey("usd"));
        }

        [Fact]
        public void ConnectionInfosToleratesThreeGapsAndNamesCatalogs()
        {
            var infos = jaAppSettings.DB.ConnectionInfos;
            Assert.Equal(new[] { "AgentClient_Se", "AgentClient", "First" }, infos.Select(i => i.DBName));
            Assert.Equal(new[] { "SE", "DK", "FIRST" }, infos.Select(i => i.Name));
            Assert.Equal("Data Source=db;Initial Catalog=AgentClient;", infos[1].ConnectionString);
            // a number that does not parse reads as -1
            Assert.Equal(-1, jaAppSettings.ReportRunner.ReportsPerDBPerCycle);
        }

        [Fact]
        public void UrlsFollowTheOverrideOrder()
        {
            Assert.Equal("example.com", jaAppSettings.URL.Domain("WWW.Shop.Example.COM"));
            Assert.Equal("localhost", jaAppSettings.URL.Domain("localhost"));
            Assert.Equal("oem-one.example", jaAppSettings.URL.Domain((OEMEnum)1));
            Assert.Equal("https://app.oem-one.example/", jaAppSettings.URL.App((OEMEnum)1));
            Assert.Equal("https://reports.oem-one.example/", jaAppSettings.URL.Reporting((OEMEnum)1));
            Assert.Equal("https://oem2.example/reports", jaAppSettings.URL.Reporting((OEMEnum)2));

            // With the global override set, it beats the pattern, not the per-OEM key.
            string config = Path.GetTempFileName();
            // The global key is present but empty, and the expected result for OEM 1 is that empty
            // string, so an empty value still counts as set.
            File.WriteAllText(config, "<configuration><appSettings><add key=\"UrlReportingOverride\" value=\"\" />"
                + "<add key=\"UrlReportingOverride_OEMID_2\" value=\"https://oem2.example/reports\" /></appSettings></configuration>");
            // An AppDomain takes its configuration file when it is created, so a new domain lets
            // these settings come from the temporary file without touching the test runner's own
            // configuration.
            AppDomain domain = AppDomain.CreateDomain("Common.UrlOverride", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // DoCallBack runs the static method inside the new domain, and a static target
                // needs no instance carried across the domain boundary.
                domain.DoCallBack(ReadReportingUrls);
                Assert.Equal("", domain.GetData("1"));
                Assert.Equal("https://oem2.example/reports", domain.GetData("2"));
            }
            finally
            {
                // Both steps run in finally, so a failed assertion leaves neither the domain nor
                // the temporary file behind.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        static void ReadReportingUrls()
        {
            AppDomain.CurrentDomain.SetData("1", jaAppSettings.URL.Reporting((OEMEnum)1));
            AppDomain.CurrentDomain.SetData("2", jaAppSettings.URL.Reporting((OEMEnum)2));
        }
    }
}

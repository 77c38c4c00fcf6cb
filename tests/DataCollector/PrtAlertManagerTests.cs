/*
 * Drives PrtAlertManager through scans of printer alert rows and checks what ReportAlerts returns.
 * An alert is reported as Added once its filter delay allows, as Current when all alerts are
 * requested, and as Delete after staying unseen long enough. Each ReportAlerts call ends one scan.
 */
using System;
using DalleVo.JetAdvice.DataCollector;
using DalleVo.JetAdvice.PrinterMib;
using Xunit;
using Action = DalleVo.JetAdvice.DataCollector.PrtAlertManager.Report.ReportAction;

namespace JetAdvice.Tests.DataCollector
{
    public class PrtAlertManagerTests
    {
        /// <summary>
        /// Hands the manager one fixed filter, so the test can change a rule's delay between scans.
        /// </summary>
        class FixedFilter : IAlertFilterFactory
        {
            public AlertFilter Filter;
            public AlertFilter GetCurrentAlertFilter() { return Filter; }
        }

        // one row of the alert table below the watched subtree: column 4 Group, 7 Code
        static void See(PrtAlertManager m, int index, int code, int group)
        {
            // Index 2 with code 13 and group 11 gives .1.1.7.1.2 = 13 and .1.1.4.1.2 = 11.
            m.SaveValue(".1.1.7.1." + index, code.ToString());
            m.SaveValue(".1.1.4.1." + index, group.ToString());
        }

        [Fact]
        public void ReportAlerts_AddedWhenDue_CurrentOnReportAll_DeleteAfterFiveUnseenScans()
        {
            var filter = new AlertFilter { ReportingDelay = ReportingResult.Now };
            // Code 13 in group 11 is never reported. Alerts that match no rule use the filter's
            // ReportingDelay, here Now.
            filter.AddReporting(13, 11, AlertFilter.CodeOp.Equal, AlertFilter.GroupOp.Equal, AlertFilter.LocationOp.Ignore, AlertFilter.DescriptionOp.Ignore, ReportingResult.Never);
            var service = filter.AddReporting(30, 5, AlertFilter.CodeOp.Equal, AlertFilter.GroupOp.Equal, AlertFilter.LocationOp.Ignore, AlertFilter.DescriptionOp.Ignore, TimeSpan.FromMinutes(10));
            var m = new PrtAlertManager("10.1.1.1", new FixedFilter { Filter = filter });

            See(m, 2, 13, 11);                                   // toner empty: Never
            Assert.Empty(m.ReportAlerts(false));
            Assert.False(m.AnyImportantAlerts());

            See(m, 1, 8, 13);                                    // jam: no rule, fallback Now
            See(m, 3, 30, 5);                                    // service: in 10 minutes
            See(m, 2, 13, 11);
            var first = m.ReportAlerts(false);
            Assert.Equal(Action.Added, Assert.Single(first).Action);
            // Only the jam at index 1 is due: index 2 is never reported, and index 3 waits ten
            // minutes.
            Assert.Equal(1, first[0].Alert.Index);
            Assert.True(m.AnyImportantAlerts());

            service.Delay = ReportingResult.Now;                 // filtered once: the service alert stays delayed
            See(m, 1, 8, 13); See(m, 2, 13, 11); See(m, 3, 30, 5);
            // Index 1 was already reported, so a normal scan returns nothing.
            Assert.Empty(m.ReportAlerts(false));
            var all = m.ReportAlerts(true);                      // the reported one again, as Current
            Assert.Equal(Action.Current, Assert.Single(all).Action);

            // unseen since the last scan: five more scans keep them, the next drops them (Delete only if reported)
            for (int scan = 0; scan < 5; scan++)
                Assert.Empty(m.ReportAlerts(false));
            // During these grace scans, the reported alert still counts as important.
            Assert.True(m.AnyImportantAlerts());
            var gone = m.ReportAlerts(false);
            Assert.Equal(Action.Delete, Assert.Single(gone).Action);
            Assert.Equal(1, gone[0].Alert.Index);
            Assert.False(m.AnyImportantAlerts());
        }

        [Fact]
        public void ReportAlerts_WithoutAFilter_ReportsANewAlertNow()
        {
            var m = new PrtAlertManager("10.1.1.1", null);
            See(m, 1, 8, 13);
            // With a null filter factory, a new alert is reported at once.
            Assert.Equal(Action.Added, Assert.Single(m.ReportAlerts(false)).Action);
        }
    }
}

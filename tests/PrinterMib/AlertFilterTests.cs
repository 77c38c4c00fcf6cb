/*
 * Tests how AlertFilter decides whether a printer alert is reported now, later or never. A
 * decision can come from a default rule on code and group, from a vendor location code translated
 * through the device's manufacturer, from the filter's own fallback delay, or from an added rule
 * with higher priority. Given a current time, the remaining delay counts from the alert's Created
 * time and stops at zero. The text forms of ReportingResult and AlertReportingSetup are checked
 * too.
 */
using System;
using DalleVo.JetAdvice.PrinterMib;
using Xunit;
using When = DalleVo.JetAdvice.PrinterMib.ReportingResult.AlertReporting;

namespace JetAdvice.Tests.PrinterMib
{
    public class AlertFilterTests
    {
        /// <summary>
        /// Builds a PrtAlert whose code, group, location and description are stored as text
        /// properties.
        /// </summary>
        internal static PrtAlert Alert(int code, int group, int location, string description = "")
        {
            var a = new PrtAlert();
            a.SavePropVal(7, code.ToString());
            a.SavePropVal(4, group.ToString());
            a.SavePropVal(6, location.ToString());
            a.SavePropVal(8, description);
            return a;
        }

        static AlertFilter DefaultFilter()
        {
            var factory = new AlertFilterFactory();
            factory.Load(new[] { new System.Collections.Generic.KeyValuePair<string, int>("10.1.1.1", 7) },
                new[] { new System.Collections.Generic.KeyValuePair<int, int>(7, 2) });
            return factory.GetCurrentAlertFilter();
        }

        [Theory]
        [InlineData("10.1.1.1", 13, 11, 0, "", When.Never, 0)]         // direct hit: toner empty is never reported
        [InlineData("10.1.1.1", 30, 5, 0, "", When.Later, 10)]         // direct hit: service error after 10 min
        [InlineData("10.1.1.1", 0, 0, 0, "", When.Never, 0)]           // code 0, empty description
        [InlineData("10.1.1.1", 0, 0, 0, "text", When.Later, 10)]      // code 0 with a description
        [InlineData("10.1.1.1", 1003, 8, 0, "", When.Later, 3)]        // no rule: the filter's ReportingDelay
        [InlineData("10.1.1.1", 1, 5, 10209, "", When.Never, 0)]       // vendor location Equal → (12,11) Never
        [InlineData("10.1.1.1", 1, 5, 12500, "", When.Later, 10)]      // vendor location Between → (9,8) 10 min
        [InlineData("10.9.9.9", 1, 5, 10209, "", When.Later, 3)]       // unknown device: no translation
        public void Reporting_RuleHitTranslationOrFallback(string ip, int code, int group, int location, string desc, When when, int minutes)
        {
            var filter = DefaultFilter();
            filter.ReportingDelay = TimeSpan.FromMinutes(3);
            var res = filter.Reporting(ip, Alert(code, group, location, desc));
            Assert.Equal(when, res.When);
            // Delay is only checked for Later results.
            if (when == When.Later)
                Assert.Equal(TimeSpan.FromMinutes(minutes), res.Delay);
        }

        [Fact]
        public void Reporting_HigherPriorityNowRuleWins()
        {
            var filter = DefaultFilter();
            // An added Now rule for code 8 with priority 1 is expected to win over the default
            // rule that matches code 8 in group 13.
            filter.AddReporting(8, 0, AlertFilter.CodeOp.Equal, AlertFilter.GroupOp.Ignore, AlertFilter.LocationOp.Ignore,
                AlertFilter.DescriptionOp.Ignore, ReportingResult.Now).Priority = 1;
            Assert.Equal(When.Now, filter.Reporting("10.1.1.1", Alert(8, 13, 0)).When);
        }

        [Fact]
        public void Reporting_WithNow_CountsFromCreatedAndClampsAtNow()
        {
            var filter = DefaultFilter();
            var a = Alert(30, 5, 0);
            // With a current time, the delay counts from Created: a 10 min rule at 4 min leaves 6
            // min.
            Assert.Equal(TimeSpan.FromMinutes(6), filter.Reporting("10.1.1.1", a, a.Created.AddMinutes(4)).Delay);
            // At 12 min the 10 min delay has run out, so the result is Now with zero delay rather
            // than a negative one.
            var overdue = filter.Reporting("10.1.1.1", a, a.Created.AddMinutes(12));
            Assert.Equal(When.Now, overdue.When);
            Assert.Equal(TimeSpan.Zero, overdue.Delay);
            // A Never rule stays Never however much time has passed.
            Assert.Equal(When.Never, filter.Reporting("10.1.1.1", Alert(13, 11, 0), a.Created.AddMinutes(12)).When);
        }

        [Fact]
        public void ReportingResultAndSetupText()
        {
            // A zero delay reads "Now" and a negative one "Never". 120 s is shown in seconds, and
            // 150 s as "2 min." with the remaining half minute dropped.
            Assert.Equal("Now", new ReportingResult(TimeSpan.Zero).ToString());
            Assert.Equal("Never", new ReportingResult(TimeSpan.FromSeconds(-5)).ToString());
            Assert.Equal("120 sec.", new ReportingResult(TimeSpan.FromSeconds(120)).ToString());
            Assert.Equal("2 min.", new ReportingResult(TimeSpan.FromSeconds(150)).ToString());
            var setup = new AlertFilter.AlertReportingSetup
            {
                Code = PrtAlert.CodeTC.Other, Group = PrtAlert.GroupTC.Input, OpG = AlertFilter.GroupOp.GreaterEqual,
                OpL = AlertFilter.LocationOp.Zero, OpD = AlertFilter.DescriptionOp.NotEmpty, Delay = TimeSpan.FromMinutes(10)
            };
            // The parts are joined with " && " and the delay is written after them.
            Assert.Equal("Code==Other && Group >= Input && Location == 0 && Description != '' Delay = 10 min.", setup.ToString());
        }
    }
}

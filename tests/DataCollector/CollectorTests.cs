/*
 * Runs the data collectors against simulated SNMP agents on loopback addresses and checks what
 * their events report. It covers discovery over an IP range, watch jobs that report added,
 * modified and deleted values between scans, alert table watching, and trap collection sent with
 * the snmptrap tool. Each class waits in its constructor before its tests start. Collector events
 * are gathered into concurrent collections, since they may fire on the collectors' own threads
 * while the test thread waits on them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DalleVo.JetAdvice.Common;
using DalleVo.JetAdvice.DataCollector;
using DalleVo.JetAdvice.PrinterMib;
using DalleVo.Net;
using JetAdvice.Tests.Support;
using Xunit;
using OidAction = DalleVo.JetAdvice.DataCollector.WatchOidAction.Value;

namespace JetAdvice.Tests.DataCollector
{
    public class DiscoverTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this wait runs before every test in the
        /// class.
        /// </summary>
        public DiscoverTests() { EndOfRun.WaitForCollectors(); }

        [Fact]
        public void DCDiscover_RangeJob_ReportsAnsweringAgentsWithTheirDiscoverOids()
        {
            // Each SnmpSim serves the records it is given at one loopback address until it is
            // disposed at the end of the block.
            using (new SnmpSim("127.0.0.21", PrinterData.Snmprec("p21")))
            using (new SnmpSim("127.0.0.22", PrinterData.Snmprec("p22")))
            using (var dc = new DCDiscover { SilencePeriodBeforeDone = TimeSpan.FromSeconds(2) })
            {
                var found = new ConcurrentDictionary<string, Dictionary<string, string>>();
                var notified = new ConcurrentBag<string>();
                dc.DeviceNotifyEH += (d, n) => notified.Add(d.IP);
                dc.DeviceReportEH += (d, ss) => found[d.IP] = ss.OidValues;
                // The range runs from .21 to .23, and .23 has no simulated agent, so only two
                // devices are expected.
                var job = new DiscoverJob(new IpRange("127.0.0.21", "127.0.0.23", 24), "public");
                dc.AddJob(job);

                // Poll.Until repeats the check until it holds or the limit of 40 runs out; a false
                // result fails the test.
                Assert.True(Poll.Until(() => job.Done, 40));
                Assert.Equal(new[] { "127.0.0.21", "127.0.0.22" }, found.Keys.OrderBy(k => k));
                Assert.Equal(new[] { "127.0.0.21", "127.0.0.22" }, notified.OrderBy(k => k));
                Assert.Equal(2, job.NumOfDevices);
                // Keys are OIDs without a leading dot; 1.3.6.1.2.1.1.1.0 is sysDescr, holding the
                // value built for p21.
                Assert.Equal("HP LaserJet p21", found["127.0.0.21"]["1.3.6.1.2.1.1.1.0"]);
                Assert.Equal("p22", found["127.0.0.22"]["1.3.6.1.2.1.1.5.0"]);
                Assert.Equal("HP LaserJet M605 p22", found["127.0.0.22"]["1.3.6.1.2.1.25.3.2.1.3.1"]);
            }
        }
    }

    public class WatchTests
    {
        public WatchTests() { EndOfRun.WaitForCollectors(); }

        static ConcurrentDictionary<string, BlockingCollection<WatchJobResult>> Collect(DCWatcher dc)
        {
            var byIp = new ConcurrentDictionary<string, BlockingCollection<WatchJobResult>>();
            // One report can hold results for several jobs. Each result goes to the queue for its
            // device's IP, so a test can wait for that device's reports in order.
            dc.WatchReportEH += (s, list) => list.ForEach(r => Queue(byIp, r.Key.IP).Add(r));
            return byIp;
        }

        static BlockingCollection<WatchJobResult> Queue(ConcurrentDictionary<string, BlockingCollection<WatchJobResult>> byIp, string ip)
        {
            // GetOrAdd creates the queue on first use by either the event handler or a waiting
            // test, so neither has to come first.
            return byIp.GetOrAdd(ip, _ => new BlockingCollection<WatchJobResult>());
        }

        static WatchJobResult Next(ConcurrentDictionary<string, BlockingCollection<WatchJobResult>> byIp, string ip)
        {
            WatchJobResult r;
            // Waits up to 20 seconds for the next report from that IP and fails with the IP named
            // if none comes.
            Assert.True(Queue(byIp, ip).TryTake(out r, 20000), "no report from " + ip);
            return r;
        }

        static string Changes(WatchJobResult r)
        {
            // Each reply becomes action, OID and value, for example Added.1=40, where the OID is
            // relative to the watched subtree. The parts are sorted ordinally, so the order of
            // replies within a report does not matter.
            return string.Join(" ", r.OidReplies.Select(o => o.Action + o.Oid + "=" + o.Value).OrderBy(t => t, StringComparer.Ordinal));
        }

        const string Levels = "1.3.6.1.2.1.43.11.1.1.9.1";

        /// <summary>
        /// An snmprec line is OID, type tag and value, with tag 2 meaning Integer. Level(1, 40)
        /// gives 1.3.6.1.2.1.43.11.1.1.9.1.1|2|40.
        /// </summary>
        static string Level(int i, int value) { return Levels + "." + i + "|2|" + value; }

        [Fact]
        public void WatcherJob_FullThenChangedReports_NoSnmpResponse_RemovedAsTimeToRemoveSays()
        {
            using (var agent = new SnmpSim("127.0.0.24", PrinterData.Snmprec("p24", Level(1, 40), Level(2, 80), Level(3, 10))))
            using (var dc = new DCWatcher(new AlertFilterFactory()))
            {
                var reports = Collect(dc);
                // the data are swapped right after a report: the next scan is at least 2 s away
                var walk = new WatcherJob(new WatchKey("127.0.0.24", "public", Levels))
                { WatchTimeout = TimeSpan.FromMilliseconds(500), WatchInterval = TimeSpan.FromSeconds(3) };
                // No agent answers at .25, so this job only ever sees no response. RemoveIfEmpty
                // lets the collector drop it after its first report.
                var silent = new WatcherJob(new WatchKey("127.0.0.25", "public", Levels))
                { RemoveIfEmpty = true, WatchTimeout = TimeSpan.FromMilliseconds(500), WatchInterval = TimeSpan.FromSeconds(1) };
                dc.AddJob(walk);
                dc.AddJob(silent);
                dc.Start();

                // The silent device still gets a full report, with NoSnmpResponse and no values.
                var none = Next(reports, "127.0.0.25");
                Assert.True(none.FullReport);
                Assert.Equal(WatchDeviceStatus.Value.NoSnmpResponse, none.DeviceStatus);
                Assert.Empty(none.OidReplies);

                var first = Next(reports, "127.0.0.24");
                Assert.Equal(WatchDeviceStatus.Value.Online, first.DeviceStatus);
                Assert.Equal("Added.1=40 Added.2=80 Added.3=10", Changes(first));
                Assert.True(Poll.Until(() => dc.NumOfJobs == 1, 10));       // the empty one is gone, the one with values stays

                agent.Swap(PrinterData.Snmprec("p24", Level(1, 35), Level(3, 10), Level(4, 100)));
                // Compared with the last scan, 1 went from 40 to 35, 2 vanished and 4 appeared.
                // Entry 3 stayed at 10 and is not reported.
                Assert.Equal("Added.4=100 Delete.2=80 Modified.1=35", Changes(Next(reports, "127.0.0.24")));

                // With no level rows left, every remaining value is reported as Delete with its
                // last known value.
                agent.Swap(PrinterData.Snmprec("p24"));
                Assert.Equal("Delete.1=35 Delete.3=10 Delete.4=100", Changes(Next(reports, "127.0.0.24")));

                // RunOnce ends after its first report, also when the scan found values
                agent.Swap(PrinterData.Snmprec("p24", Level(1, 40)));
                // This is a second job for the same key. After it reports once, the job count
                // falls back to the one long-running job.
                dc.AddJob(new WatcherJob(new WatchKey("127.0.0.24", "public", Levels)) { RunOnce = true, WatchTimeout = TimeSpan.FromMilliseconds(500) });
                Assert.Equal("Added.1=40", Changes(Next(reports, "127.0.0.24")));
                Assert.True(Poll.Until(() => dc.NumOfJobs == 1, 10));
            }
        }

        const string Alerts = "1.3.6.1.2.1.43.18";

        static string[] AlertRows(params int[] rows)
        {
            // prtAlertTable columns: 2 severity, 4 group, 5 group index, 6 location, 7 code, 8 description
            var cols = new[] { "2|2|3", "4|2|{1}", "5|2|1", "6|2|0", "7|2|{0}", "8|4|alert {2}" };
            var codes = new Dictionary<int, int[]> { { 1, new[] { 1003, 10 } }, { 2, new[] { 12, 8 } } };
            // Row 1 has code 1003 and group 10, row 2 code 12 and group 8. For row 1, column 7 the
            // column number is split off the template and the rest is formatted, giving
            // 1.3.6.1.2.1.43.18.1.1.7.1.1|2|1003.
            return cols.SelectMany(c => rows.Select(r => Alerts + ".1.1." + c.Split('|')[0] + ".1." + r + "|" +
                string.Format(c.Substring(c.IndexOf('|') + 1), codes[r][0], codes[r][1], r))).ToArray();
        }

        [Fact]
        public void AlertWatcherJob_RowsComeOutAddedThenDeleteAfterLeavingTheTable()
        {
            var factory = new AlertFilterFactory();
            // Alerts that no rule matches take the filter's fallback delay; setting it to Now
            // makes both rows report on the first scan.
            factory.GetCurrentAlertFilter().ReportingDelay = ReportingResult.Now;       // no rule for these codes
            using (var agent = new SnmpSim("127.0.0.26", PrinterData.Snmprec("p26", AlertRows(1, 2))))
            using (var dc = new DCWatcher(factory))
            {
                var reports = Collect(dc);
                var job = new AlertWatcherJob(new WatchKey("127.0.0.26", "public", Alerts))
                { WatchTimeout = TimeSpan.FromMilliseconds(300), WatchInterval = TimeSpan.FromMilliseconds(200) };
                dc.AddJob(job);
                dc.Start();

                var added = Next(reports, "127.0.0.26");
                Assert.Contains("Added.1.1.7.1.1=1003", Changes(added));
                Assert.Contains("Added.1.1.7.1.2=12 Added.1.1.8.1.1=alert 1 Added.1.1.8.1.2=alert 2", Changes(added));

                agent.Swap(PrinterData.Snmprec("p26", AlertRows(1)));
                var gone = Next(reports, "127.0.0.26");
                // Only the row that left the table is reported, as Delete; row 1 is unchanged and
                // does not appear.
                Assert.Contains("Delete.1.1.7.1.2=12", Changes(gone));
                Assert.DoesNotContain(".1.1.7.1.1=", Changes(gone));
            }
        }
    }

    public class TrapTests
    {
        public TrapTests() { EndOfRun.WaitForCollectors(); }

        [Fact]
        public void DCTrapper_TrapsComeOutAsOneTrapReply()
        {
            // The two-second reporting interval is long enough for both traps to fall into one
            // reply.
            using (var trapper = new DCTrapper { TrapPort = 16267, TrapReportingInterval = TimeSpan.FromSeconds(2) })
            {
                var replies = new BlockingCollection<TrapReply>();
                trapper.TrapReplyEH += (s, r) => replies.Add(r);
                trapper.Start();
                // Gives the trapper time to open its port; a trap sent before that would not be
                // received.
                Thread.Sleep(1500);
                foreach (int specific in new[] { 1, 2 })
                    Process.Start(new ProcessStartInfo("snmptrap", "-v1 -c public 127.0.0.27:16267 1.3.6.1.4.1.11.2.3.9.4.2 127.0.0.27 6 " +
                        specific + " 4242 1.3.6.1.2.1.1.5.0 s p27") { UseShellExecute = false }).WaitForExit();

                TrapReply reply;
                Assert.True(replies.TryTake(out reply, 20000));
                var rows = reply.TrapsCollected.Rows.Cast<System.Data.DataRow>().ToList();
                // Rows come in the order the traps were sent.
                Assert.Equal(new[] { 1, 2 }, rows.Select(r => (int)r["SpecificTrap"]));
                Assert.All(rows, r =>
                {
                    Assert.Equal("127.0.0.27", r["AgentAddress"]);
                    Assert.Equal("1.3.6.1.4.1.11.2.3.9.4.2", r["Enterprise"]);
                    Assert.Equal(6, r["GenericTrap"]);
                    Assert.Equal(4242, r["TimeStamp"]);
                    Assert.Contains("p27", (string)r["VarBinds"]);
                });
            }
        }
    }
}

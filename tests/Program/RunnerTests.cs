/*
 * End-to-end tests of DataCollectorRunner. A fixture shared by the class starts a server process,
 * an SNMP agent serving a recorded set of values, and a static HTTP server for device pages. Each
 * test writes request data sets into the server's inbox, then a Job data set, runs RunService on a
 * background task until a Stop or Restart job, and reads reply files from the outbox. A reply is
 * read only after the server's output reports writing it, and every wait has a limit so a run that
 * stalls fails instead of hanging.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DalleVo.JetAdvice.Common;
using DalleVo.JetAdvice.DataCollector;
using JetAdvice.Tests.Support;
using JetAdvice.Tests.Web;
using WELTERIX.JA.DataCollector.Config;
using Xunit;

namespace JetAdvice.Tests.Program
{
	/// <summary>
	/// The stand-ins of stubs/start-collector.sh on test addresses: the server stand-in, the
	/// printer data on 127.0.0.31, the DesignJet pages on 127.0.0.38:80.
	/// </summary>
	public sealed class StandIns : IDisposable
	{
		/// <summary>
		/// Fixed loopback addresses, one per device.
		/// </summary>
		public const string Printer = "127.0.0.31", DesignJet = "127.0.0.38";
		/// <summary>
		/// Located once, by walking up from the test binaries' folder.
		/// </summary>
		public static readonly string Stubs = FindStubs();
		public readonly ServerStubProcess Server = new ServerStubProcess(ServerStubProcess.FreeUrl());
		/// <summary>
		/// The agent answers at the printer address with the OID values listed in public.snmprec.
		/// </summary>
		public readonly SnmpSim Agent = new SnmpSim(Printer, File.ReadAllText(Path.Combine(Stubs, "Printer", "public.snmprec")));
		readonly Process pages;

		public StandIns()
		{
			// python3 -m http.server, less its reverse DNS look-up of the bound address
			pages = Process.Start(new ProcessStartInfo("python3", "-c \"import runpy, socket; socket.getfqdn = lambda name='': name; runpy.run_module('http.server', run_name='__main__')\""
				+ " 80 --bind " + DesignJet + " --directory " + Path.Combine(Stubs, "DesignJet"))
			{ UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
			// Waits up to 100 × 100 ms for the page server to accept a TCP connection and returns
			// on the first success. If it never comes up, the constructor still returns and the
			// HTTP test fails later.
			for (int i = 0; i < 100; i++)
			{
				try { using (new TcpClient(DesignJet, 80)) return; }
				catch (SocketException) { Thread.Sleep(100); }
			}
		}

		/// <summary>
		/// Walks up parent folders to the first one that holds stubs/Printer, and throws once the
		/// root is passed.
		/// </summary>
		static string FindStubs()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "stubs", "Printer")))
					return Path.Combine(d.FullName, "stubs");
			throw new DirectoryNotFoundException("stubs/");
		}

		public void Dispose()
		{
			// Kill throws InvalidOperationException if the process has already exited. It is
			// caught so the agent and server are still disposed.
			try { pages.Kill(); pages.WaitForExit(5000); } catch (InvalidOperationException) { }
			Agent.Dispose();
			Server.Dispose();
		}
	}

	/// <summary>
	/// xUnit creates one StandIns for all tests of this class and runs those tests one after
	/// another.
	/// </summary>
	public class RunnerTests : IClassFixture<StandIns>
	{
		readonly StandIns s;
		readonly string settingsFile;

		public RunnerTests(StandIns s)
		{
			this.s = s;
			// Per-test setup in order: EndOfRun.WaitForCollectors, the shared settings file, then
			// an empty outbox. Reply takes the first matching file by name, so files left over
			// from an earlier test must be gone.
			EndOfRun.WaitForCollectors();
			settingsFile = Settings("Program");
			foreach (string f in Directory.GetFiles(s.Server.Outbox)) File.Delete(f);
		}

		/// <summary>
		/// Writes an account's settings into the server folder, pointing at the server URL. A new
		/// DataCollectorSettings on the same file reads the values back, which the restart test
		/// relies on for the stored CLIENT_GUID.
		/// </summary>
		string Settings(string account)
		{
			string file = Path.Combine(s.Server.Folder, account + ".settings");
			DataCollectorSettings settings = new DataCollectorSettings(file);
			settings.setValue(SettingsVar.SERVER_URL_1, s.Server.Url);
			settings.setValue(SettingsVar.ACCOUNT_NAME, account);
			settings.setValue(SettingsVar.USE_WINLOGIN, false);
			return file;
		}

		/// <summary>
		/// The port is only known to be free while the socket is open. Each runner gets a fresh
		/// one, so it does not collide with the trap listener of an earlier run.
		/// </summary>
		static int FreeUdpPort()
		{
			using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
				return ((IPEndPoint)u.Client.LocalEndPoint).Port;
		}

		/// <summary>
		/// Short waits and a 1 s silence period let a run finish within seconds.
		/// </summary>
		DataCollectorRunner NewRunner(string file = null)
		{
			return new DataCollectorRunner(new DataCollectorSettings(file ?? settingsFile), s.Server.Folder)
			{
				JobWait = TimeSpan.FromMilliseconds(200),
				TrapPort = FreeUdpPort(),
				TrapReportingInterval = TimeSpan.FromSeconds(1),
				SilencePeriodBeforeDone = TimeSpan.FromSeconds(1),
			};
		}

		/// <summary>Puts a data set (DataSet XML) into the server's inbox, whole at once.</summary>
		void Queue(string dataSet, string xml)
		{
			// The file is written under a temporary name outside the inbox and then moved in, so
			// the server never sees it half written.
			string tmp = Path.Combine(s.Server.Folder, dataSet + ".tmp");
			File.WriteAllText(tmp, xml);
			File.Move(tmp, Path.Combine(s.Server.Inbox, dataSet + ".xml"));
		}

		void QueueJobs(params string[] jobs)
		{
			// Each job name is wrapped as <Job><Job>name</Job></Job> in one Job data set.
			Queue("Job", "<JobRequest>" + string.Concat(jobs.Select(j => "<Job><Job>" + j + "</Job></Job>")) + "</JobRequest>");
		}

		Task<RunnerResult> Start(DataCollectorRunner runner, params string[] jobs)
		{
			// The jobs are queued before RunService starts.
			QueueJobs(jobs);
			return Task.Run(() => runner.RunService());
		}

		static RunnerResult Result(Task<RunnerResult> run)
		{
			// A run that never reaches Stop or Restart fails the test after 60 s.
			Assert.True(run.Wait(TimeSpan.FromSeconds(60)), "RunService did not end");
			return run.Result;
		}

		/// <summary>The first reply of the data set in the outbox, as a table.</summary>
		DataTable Reply(string dataSet, string table, Action poke = null)
		{
			// Polls up to 600 × 100 ms. It takes the lowest-named file matching dataSet_*.xml and
			// reads it only once the server has printed "wrote" with that path. poke runs on every
			// tenth pass, about once a second. A missing table gives an empty DataTable, so row
			// assertions fail on content instead of throwing.
			for (int i = 0; i < 600; i++)
			{
				string file = Directory.GetFiles(s.Server.Outbox, dataSet + "_*.xml").OrderBy(f => f).FirstOrDefault();
				if (file != null && s.Server.Printed("wrote " + file))
				{
					DataSet ds = new DataSet();
					ds.ReadXml(file);
					return ds.Tables.Contains(table) ? ds.Tables[table] : new DataTable();
				}
				if (poke != null && i % 10 == 0) poke();
				Thread.Sleep(100);
			}
			throw new TimeoutException("no " + dataSet + " reply: " + s.Server.Output);
		}

		static string[] Rows(DataTable t, params string[] columns)
		{
			// Joins the chosen columns with '|' and sorts the rows, so comparisons ignore row
			// order.
			return t.Rows.Cast<DataRow>().Select(r => string.Join("|", columns.Select(c => r[c].ToString()))).OrderBy(x => x).ToArray();
		}

		[Fact]
		public void Discover_job_replies_the_discover_oids_the_printer_answers()
		{
			// From and To are the same address, so the range holds only the printer.
			Queue("Discover", "<DiscoverRequest><Range><From>" + StandIns.Printer + "</From><To>" + StandIns.Printer + "</To></Range></DiscoverRequest>");
			Assert.Equal(RunnerResult.Stop, Result(Start(NewRunner(), "Discover", "Stop")));

			string[] rows = Rows(Reply("Discover", "Device"), "IP", "Oid", "Value");
			Assert.Contains(StandIns.Printer + "|1.3.6.1.2.1.1.5.0|NPI1A2B3C", rows);
			Assert.Contains(StandIns.Printer + "|1.3.6.1.2.1.43.5.1.1.17.1|PHBLB12345", rows);
			Assert.Contains(rows, r => r.StartsWith(StandIns.Printer + "|1.3.6.1.4.1.11.2.3.9.1.1.7.0|MFG:Hewlett-Packard;"));
			// sysContact is served but not a discover OID
			Assert.DoesNotContain(rows, r => r.Contains("|1.3.6.1.2.1.1.4.0|"));
		}

		[Fact]
		public void Collect_job_replies_the_values_by_OidID_and_writes_Collect_txt()
		{
			string row = "<Collect><IP>" + StandIns.Printer + "</IP><Community>public</Community><OidID>{0}</OidID><Oid>{1}</Oid></Collect>";
			// The third OID is not served by the agent, and the expected reply has only the first
			// two rows.
			Queue("Collect", "<CollectRequest>" + string.Format(row, 1, "1.3.6.1.2.1.1.5.0") + string.Format(row, 2, "1.3.6.1.2.1.43.5.1.1.17.1")
				+ string.Format(row, 3, "1.3.6.1.2.1.1.99.0") + "</CollectRequest>");
			Assert.Equal(RunnerResult.Stop, Result(Start(NewRunner(), "Collect", "Stop")));

			string[] expected = { StandIns.Printer + "|1|NPI1A2B3C", StandIns.Printer + "|2|PHBLB12345" };
			Assert.Equal(expected, Rows(Reply("Collect", "Collect"), "IP", "OidID", "Value"));
			// Collect.txt is expected to hold the same rows with spaces instead of '|', compared
			// after sorting.
			Assert.Equal(expected.Select(e => e.Replace('|', ' ')), File.ReadAllLines(Path.Combine(s.Server.Folder, "Collect.txt")).OrderBy(x => x));
		}

		[Fact]
		public void Walk_jobs_of_nested_subtrees_each_reply_their_subtree()
		{
			string row = "<Walk><IP>" + StandIns.Printer + "</IP><Community>public</Community><Oid>{0}</Oid></Walk>";
			Queue("Walk", "<WalkRequest>" + string.Format(row, "1.3.6.1.2.1.43") + string.Format(row, "1.3.6.1.2.1.43.18") + "</WalkRequest>");
			// a reply that drove both jobs would double the requests at each OID: no reply within a minute
			Assert.Equal(RunnerResult.Stop, Result(Start(NewRunner(), "Walk", "Stop")));

			// The expected rows come from the recording: the first '|' field of each line is an
			// OID. Rows under .43.18 fall in both subtrees, so they are expected twice, once for
			// each walk.
			string[] oids = File.ReadAllLines(Path.Combine(StandIns.Stubs, "Printer", "public.snmprec")).Select(l => StandIns.Printer + "|" + l.Split('|')[0]).ToArray();
			string[] expected = oids.Where(o => o.Contains("|1.3.6.1.2.1.43.")).Concat(oids.Where(o => o.Contains("|1.3.6.1.2.1.43.18."))).OrderBy(x => x).ToArray();
			Assert.Equal(expected, Rows(Reply("Walk", "Walk"), "IP", "Oid"));
		}

		[Fact]
		public void Alert_filter_then_watch_definition_reports_the_alert_Added()
		{
			DataCollectorRunner runner = NewRunner();
			// Kept so the loop below can spot the replacement filter by reference.
			var before = runner.AlertFilterFactory.GetCurrentAlertFilter();
			Queue("AlertSetup", "<AlertSetupRequest><Device><IP>" + StandIns.Printer + "</IP><DeviceTypeID>100</DeviceTypeID></Device>"
				+ "<DeviceType><DeviceTypeID>100</DeviceTypeID><ManufactorID>2</ManufactorID></DeviceType></AlertSetupRequest>");
			// The run starts with only LoadAlertFilter and keeps going until Stop is queued
			// further down.
			Task<RunnerResult> run = Start(runner, "LoadAlertFilter");
			// Waits up to 30 s for a new filter object to appear.
			for (int i = 0; i < 300 && runner.AlertFilterFactory.GetCurrentAlertFilter() == before; i++) Thread.Sleep(100);
			var loaded = runner.AlertFilterFactory.GetCurrentAlertFilter();
			// no default rule for code 1101: the filter's own delay applies, made "now" here
			loaded.ReportingDelay = TimeSpan.Zero;

			Queue("Watch", "<WatchRequest><Watch><IP>" + StandIns.Printer + "</IP><Community>public</Community><Oid>1.3.6.1.2.1.43.18</Oid><Alerts>true</Alerts></Watch></WatchRequest>");
			// The Watch definition is queued before the job that loads it.
			QueueJobs("LoadWatchDefinition");
			string[] rows = Rows(Reply("Watch", "Watch"), "IP", "Status", "Action", "Oid", "Value");
			QueueJobs("Stop");
			Assert.Equal(RunnerResult.Stop, Result(run));

			Assert.NotSame(before, loaded);
			// 808 waits 10 min; code 1 at location 40021 of manufacturer 2 (the loaded device type) becomes
			// door open (3, group 5), which waits 10 min too
			Assert.Equal(new[] { StandIns.Printer + "|Online|Added|1.3.6.1.2.1.43.18.1.1.7.1.2|1101" }, rows.Where(r => r.Contains(".43.18.1.1.7.")));
			Assert.Contains(StandIns.Printer + "|Online|Added|1.3.6.1.2.1.43.18.1.1.8.1.2|Black cartridge empty", rows);
		}

		[Fact]
		public void HttpCollect_job_replies_the_page_and_leaves_out_a_missing_one()
		{
			string row = "<HttpCollect><IP>" + StandIns.DesignJet + "</IP><Page>{0}</Page></HttpCollect>";
			Queue("HttpCollect", "<HttpCollectRequest>" + string.Format(row, "/hp/device/webAccess/open_usage.xml") + string.Format(row, "/missing.xml") + "</HttpCollectRequest>");
			Assert.Equal(RunnerResult.Stop, Result(Start(NewRunner(), "HttpCollect", "Stop")));

			// Single: the missing page produces no row at all.
			DataRow page = Reply("HttpCollect", "HttpCollect").Rows.Cast<DataRow>().Single();
			Assert.Equal("/hp/device/webAccess/open_usage.xml", page["Page"]);
			Assert.Equal(File.ReadAllText(Path.Combine(StandIns.Stubs, "DesignJet", "hp", "device", "webAccess", "open_usage.xml")), page["Content"]);
		}

		[Fact]
		public void Trap_reaches_the_server_in_a_TrapReply()
		{
			DataCollectorRunner runner = NewRunner();
			// An empty Job data set is queued, so the run only listens until Stop arrives.
			Task<RunnerResult> run = Start(runner);
			// A version 1 trap with agent address the printer, the enterprise OID, generic 6,
			// specific 7, an empty uptime and one string varbind, sent to the runner's trap port.
			string args = "-v1 -c public 127.0.0.1:" + runner.TrapPort + " 1.3.6.1.4.1.11.2.3.9.1 " + StandIns.Printer + " 6 7 \"\" 1.3.6.1.2.1.1.5.0 s NPI1A2B3C";
			// sent again until the trap port is bound
			DataRow trap = Reply("Trap", "TrapsCollected", () => Process.Start("snmptrap", args).WaitForExit()).Rows[0];
			QueueJobs("Stop");
			Assert.Equal(RunnerResult.Stop, Result(run));

			Assert.Equal(StandIns.Printer, trap["AgentAddress"]);
			Assert.Equal("1.3.6.1.4.1.11.2.3.9.1", trap["Enterprise"]);
			Assert.Equal(new[] { "6", "7" }, new[] { trap["GenericTrap"].ToString(), trap["SpecificTrap"].ToString() });
		}

		[Fact]
		public void Restart_reloads_Stop_stops_and_the_stored_ClientGUID_is_used_again()
		{
			// A separate account gives this test its own settings file and client GUID.
			string file = Settings("Restarting");
			// Restart ends the run with Reload, and the Discover queued after it is not run.
			Assert.Equal(RunnerResult.Reload, Result(Start(NewRunner(file), "Restart", "Discover")));
			string guid = new DataCollectorSettings(file).GetValue(SettingsVar.CLIENT_GUID, "");
			Assert.True(Guid.TryParse(guid, out _));

			Assert.Equal(RunnerResult.Stop, Result(Start(NewRunner(file), "Stop")));
			Assert.True(s.Server.Printed("Register Restarting"));
			// Waits up to 5 s for two job fetches under the stored GUID, one per run.
			for (int i = 0; i < 50 && s.Server.Output.Split('\n').Count(l => l.StartsWith("GetDataSet " + guid + " Job")) < 2; i++) Thread.Sleep(100);
			// A single Register line shows the second run reused the stored GUID instead of
			// registering again.
			Assert.Single(s.Server.Output.Split('\n'), l => l.StartsWith("Register Restarting"));
			Assert.Equal(2, s.Server.Output.Split('\n').Count(l => l.StartsWith("GetDataSet " + guid + " Job")));
			// the Discover after the Restart was not done
			Assert.DoesNotContain("GetDataSet " + guid + " Discover", s.Server.Output);
		}
	}
}

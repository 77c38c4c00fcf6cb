using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using DalleVo.JetAdvice.Common;
using DalleVo.JetAdvice.DataCollector.Web2;
using DalleVo.JetAdvice.PrinterMib;
using DalleVo.Net;
using WELTERIX.JA.HP.LFP.IO;
using WELTERIX.JA.Logger;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// One run of the data collector: talks to the server through DataReceiverWeb (registering
	/// once, the ClientGUID kept in the settings), sends trap batches from DCTrapper, and asks the
	/// server for jobs until a Restart (Reload) or Stop job; when there is nothing to do it waits
	/// JobWait and asks again. The watch jobs live on a DCWatcher until the run ends.
	/// </summary>
	public class DataCollectorRunner : IDataCollectorRunner
	{
		public static readonly TimeSpan DefaultJobWait = TimeSpan.FromSeconds(10);
		/// <summary>
		/// Devices of a Discover range and of a Collect are asked with this community.
		/// </summary>
		public static readonly string DiscoverCommunity = "public";

		public TimeSpan JobWait { get; set; }
		public int TrapPort { get; set; }
		public TimeSpan TrapReportingInterval { get; set; }
		public TimeSpan SilencePeriodBeforeDone { get; set; }
		/// <summary>
		/// The alert filter in force for the alert watch jobs; a LoadAlertFilter job loads it.
		/// </summary>
		public AlertFilterFactory AlertFilterFactory { get; private set; }

		private JaEventLogTrace Trace = new JaEventLogTrace();
		private IDataCollectorSettings settings;
		private string dataPath;
		private DataStorage storage = new DataStorage();
		private IProtocol server;
		private string clientGUID;
		private DCWatcher watcher;

		/// <summary>
		/// dataPath is the folder Collect.txt is written to.
		/// </summary>
		public DataCollectorRunner(IDataCollectorSettings settings, string dataPath)
		{
			this.settings = settings;
			this.dataPath = dataPath;
			JobWait = DefaultJobWait;
			TrapPort = DCTrapper.DefaultTrapPort;
			TrapReportingInterval = DCTrapper.DefaultTrapReportingInterval;
			SilencePeriodBeforeDone = DCDiscover.DefaultSilencePeriodBeforeDone;
			AlertFilterFactory = new AlertFilterFactory();
		}

		public RunnerResult RunService()
		{
			Trace.Information(TraceID.RunnerStarted);
			try
			{
				using (DataReceiverWeb web = new DataReceiverWeb(settings, LogFactory.JacCollectorLogger, false))
				{
					server = web;
					clientGUID = settings.GetValue(SettingsVar.CLIENT_GUID, "");
					if (string.IsNullOrEmpty(clientGUID))
					{
						clientGUID = server.Register(
							settings.GetValue(SettingsVar.ACCOUNT_NAME, ""),
							settings.GetValue(SettingsVar.CLIENT_IP, ""),
							settings.GetValue(SettingsVar.CLIENT_NAME, ""),
							settings.GetValue(SettingsVar.CLIENT_VERSION, ""));
						settings.setValue(SettingsVar.CLIENT_GUID, clientGUID);
					}

					DCTrapper trapper = new DCTrapper();
					trapper.TrapPort = TrapPort;
					trapper.TrapReportingInterval = TrapReportingInterval;
					trapper.TrapReplyEH += OnTrapReply;
					trapper.Start();
					try
					{
						RunnerResult result = RunnerResult.Unknown;
						while (result == RunnerResult.Unknown)
							result = RunJobs();
						Trace.Information(TraceID.RunnerStopped, result);
						return result;
					}
					finally
					{
						trapper.Dispose();
						if (watcher != null)
							watcher.Dispose();
					}
				}
			}
			catch (Exception e)
			{
				Trace.Error(TraceID.RunnerAborted, e.Message);
				throw;
			}
		}

		/// <summary>
		/// One job list: Unknown when the jobs are done (or there were none) and the server is to
		/// be asked again.
		/// </summary>
		private RunnerResult RunJobs()
		{
			Trace.Information(TraceID.RequestJob);
			JobRequest request = server.GetJobRequest(clientGUID);
			if (request.Job.Rows.Count == 0)
			{
				WaitOnNextJob();
				return RunnerResult.Unknown;
			}
			foreach (DataRow row in request.Job.Rows)
			{
				string job = row["Job"] as string;
				DateTime start = DateTime.Now;
				try
				{
					switch (job)
					{
						case "Discover":
							Trace.Information(TraceID.PerformDiscoverJob);
							PerformDiscover();
							break;
						case "Collect":
							Trace.Information(TraceID.PerformCollectJob);
							PerformCollect();
							break;
						case "HttpCollect":
							Trace.Information(TraceID.PerformHttpCollectJob);
							PerformHttpCollect();
							break;
						case "Walk":
							Trace.Information(TraceID.PerformWalkJob);
							PerformWalk();
							break;
						case "LoadWatchDefinition":
							Trace.Information(TraceID.PerformLoadWatchDefinitionJob);
							PerformLoadWatchDefinition();
							break;
						case "LoadAlertFilter":
							Trace.Information(TraceID.PerformLoadAlertFilterJob);
							PerformLoadAlertFilter();
							break;
						case "Restart":
							Trace.Information(TraceID.PerformRestartJob);
							return RunnerResult.Reload;
						case "Stop":
							Trace.Information(TraceID.PerformStopJob);
							return RunnerResult.Stop;
						case "None":
							Trace.Information(TraceID.PerformNoneJob);
							WaitOnNextJob();
							break;
						default:
							Console.WriteLine("Unknown job: " + job);
							break;
					}
				}
				catch (JetAdviceException)
				{
					// the server cannot be reached or refuses the client: the run ends
					throw;
				}
				catch (Exception e)
				{
					// a job the request data does not allow (e.g. a malformed address) is skipped
					Console.WriteLine("Job " + job + " failed: " + e);
				}
				Trace.Information(TraceID.JobProcessedIn, job, DateTime.Now - start);
			}
			return RunnerResult.Unknown;
		}

		private void WaitOnNextJob()
		{
			Trace.Information(TraceID.WaitOnNextJob, JobWait);
			Thread.Sleep(JobWait);
		}

		/// <summary>
		/// DCDiscover with a DiscoverJob for each range; the reply lists every value of every
		/// device that answered.
		/// </summary>
		private void PerformDiscover()
		{
			Trace.Information(TraceID.GetDiscoverRequest);
			DiscoverRequest request = server.GetDiscoverRequest(clientGUID);
			DiscoverReply reply = new DiscoverReply();
			List<DiscoverJob> jobs = new List<DiscoverJob>();
			foreach (DataRow row in request.Range.Rows)
			{
				Trace.Information(TraceID.DiscoverRange, row["From"], row["To"]);
				jobs.Add(new DiscoverJob(new IpRange((string)row["From"], (string)row["To"], 24), DiscoverCommunity));
			}
			Discover(DCDiscover.DefaultDiscoverOids, jobs, (ip, ss) =>
			{
				Trace.Information(TraceID.DiscoveredIP, ip);
				foreach (var value in ss.OidValues)
					reply.Device.Rows.Add(ip, value.Key, value.Value);
			});
			server.SetDiscoverReply(clientGUID, reply);
		}

		/// <summary>
		/// A DCDiscover asking each device of the request for the request's OIDs; the values go
		/// into the reply and into DataStorage, which writes Collect.txt.
		/// </summary>
		private void PerformCollect()
		{
			Trace.Information(TraceID.GetCollectRequest);
			CollectRequest request = server.GetCollectRequest(clientGUID);
			CollectReply reply = new CollectReply();
			List<DataRow> rows = request.Collect.Rows.Cast<DataRow>().ToList();
			DiscoverOids oids = new DiscoverOids();
			oids.AddRange(rows.Select(r => (string)r["Oid"]).Distinct());
			List<DiscoverJob> jobs = rows.GroupBy(r => (string)r["Community"])
				.Select(g => new DiscoverJob(g.Select(r => (string)r["IP"]).Distinct(), g.Key)).ToList();
			Trace.Information(TraceID.Collect, rows.Count);

			Dictionary<string, DeviceOidSnapshot> answers = new Dictionary<string, DeviceOidSnapshot>();
			Discover(oids, jobs, (ip, ss) => answers[ip] = ss);
			foreach (DataRow row in rows)
			{
				DeviceOidSnapshot ss;
				string value;
				string ip = (string)row["IP"];
				if (answers.TryGetValue(ip, out ss) && ss.OidValues.TryGetValue((string)row["Oid"], out value))
				{
					reply.Collect.Rows.Add(ip, row["OidID"], value);
					storage.Collect.Add(ip, (int)row["OidID"], value);
				}
			}
			foreach (string ip in answers.Keys)
				Trace.Information(TraceID.CollectedIP, ip);
			storage.Save(dataPath);
			server.SetCollectReply(clientGUID, reply);
		}

		/// <summary>
		/// Runs the jobs on a DCDiscover of their own until every job is done; report is called
		/// for each device found, one call at a time.
		/// </summary>
		private void Discover(DiscoverOids oids, List<DiscoverJob> jobs, Action<string, DeviceOidSnapshot> report)
		{
			// DCDiscover drops a job whose Key is already running, and such a job would never be done
			jobs = jobs.GroupBy(j => j.Key).Select(g => g.First()).ToList();
			if (jobs.Count == 0)
				return;
			object sync = new object();
			using (DCDiscover discover = new DCDiscover())
			{
				discover.SilencePeriodBeforeDone = SilencePeriodBeforeDone;
				discover.DiscoverOids = oids;
				discover.DeviceReportEH += (sender, ss) => { lock (sync) { report(sender.IP, ss); } };
				foreach (DiscoverJob job in jobs)
					discover.AddJob(job);
				while (jobs.Any(j => !j.Done))
					Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Each page with OpenAccountingDesignJet; a page that cannot be had is left out.
		/// </summary>
		private void PerformHttpCollect()
		{
			Trace.Information(TraceID.GetHttpCollectRequest);
			HttpCollectRequest request = server.GetHttpCollectRequest(clientGUID);
			HttpCollectReply reply = new HttpCollectReply();
			foreach (DataRow row in request.HttpCollect.Rows)
			{
				string ip = (string)row["IP"];
				string page = (string)row["Page"];
				try
				{
					string content = new OpenAccountingDesignJet(ip).GetPage(page);
					reply.HttpCollect.Rows.Add(ip, page, content);
					Trace.Information(TraceID.CollectedIP, ip, page);
				}
				catch (Exception e)
				{
					Console.WriteLine("HttpCollect " + ip + page + ": " + e.Message);
				}
			}
			server.SetHttpCollectReply(clientGUID, reply);
		}

		/// <summary>
		/// A RunOnce WatcherJob for each subtree on a DCWatcher of its own, until each job has
		/// handed in its first report (RemoveIfEmpty: also when its scan found nothing); the reply
		/// holds that first report, every OID of the scan.
		/// </summary>
		private void PerformWalk()
		{
			WalkRequest request = server.GetWalkRequest(clientGUID);
			WalkReply reply = new WalkReply();
			List<WatcherJob> jobs = new List<WatcherJob>();
			foreach (DataRow row in request.Walk.Rows)
			{
				WatcherJob job = new WatcherJob(new WatchKey((string)row["IP"], (string)row["Community"], (string)row["Oid"]));
				job.RunOnce = true;
				job.RemoveIfEmpty = true;
				jobs.Add(job);
			}
			if (jobs.Count > 0)
			{
				HashSet<WatchKey> reported = new HashSet<WatchKey>();
				using (DCWatcher walker = new DCWatcher(AlertFilterFactory))
				{
					walker.WatchReportEH += (sender, reports) =>
					{
						lock (reported)
						{
							foreach (WatchJobResult r in reports)
							{
								if (reported.Add(r.Key))
									foreach (WatchOidReply o in r.OidReplies)
										reply.Walk.Rows.Add(r.Key.IP, r.Key.Oid + o.Oid, o.Value);
							}
						}
					};
					foreach (WatcherJob job in jobs)
						walker.AddJob(job);
					walker.Start();
					while (true)
					{
						lock (reported)
						{
							if (jobs.All(j => reported.Contains(j.Key)))
								break;
						}
						Thread.Sleep(100);
					}
				}
			}
			server.SetWalkReply(clientGUID, reply);
		}

		/// <summary>
		/// The request's watch jobs replace those running: a new DCWatcher gets a WatcherJob, or an
		/// AlertWatcherJob where Alerts is set, for each row; its reports go to the server.
		/// </summary>
		private void PerformLoadWatchDefinition()
		{
			WatchRequest request = server.GetWatchRequest(clientGUID);
			if (watcher != null)
				watcher.Dispose();
			watcher = new DCWatcher(AlertFilterFactory);
			watcher.WatchReportEH += OnWatchReport;
			foreach (DataRow row in request.Watch.Rows)
			{
				WatchKey key = new WatchKey((string)row["IP"], (string)row["Community"], (string)row["Oid"]);
				bool alerts = (row["Alerts"] is bool) && (bool)row["Alerts"];
				watcher.AddJob(alerts ? new AlertWatcherJob(key) : new WatcherJob(key));
			}
			watcher.Start();
		}

		private void PerformLoadAlertFilter()
		{
			AlertSetupRequest request = server.GetAlertSetupRequest(clientGUID);
			AlertFilterFactory.Load(
				request.Device.Rows.Cast<DataRow>().Select(r => new KeyValuePair<string, int>((string)r["IP"], (int)r["DeviceTypeID"])),
				request.DeviceType.Rows.Cast<DataRow>().Select(r => new KeyValuePair<int, int>((int)r["DeviceTypeID"], (int)r["ManufactorID"])));
		}

		/// <summary>
		/// On the DCWatcher's thread: one WatchReply row for each OID of each report, the OID in
		/// full (the watched OID and the part below it).
		/// </summary>
		private void OnWatchReport(object sender, List<WatchJobResult> reports)
		{
			WatchReply reply = new WatchReply();
			foreach (WatchJobResult r in reports)
			{
				Trace.Information(TraceID.WatchReplyDetail, r.Key.IP, r.Key.Oid, r.DeviceStatus, r.OidReplies.Count);
				foreach (WatchOidReply o in r.OidReplies)
					reply.Watch.Rows.Add(r.Key.IP, r.DeviceStatus.ToString(), o.Action.ToString(), r.Key.Oid + o.Oid, o.Value);
			}
			Trace.Information(TraceID.WatchReply, reply.Watch.Rows.Count);
			try
			{
				server.SetWatchReply(clientGUID, reply);
			}
			catch (Exception e)
			{
				Console.WriteLine("SetWatchReply: " + e.Message);
			}
		}

		/// <summary>
		/// On the DCTrapper's thread: the batch goes to the server.
		/// </summary>
		private void OnTrapReply(object sender, TrapReply reply)
		{
			Trace.Information(TraceID.TrapReply, reply.TrapsCollected.Rows.Count);
			try
			{
				server.SetTrapReply(clientGUID, reply);
			}
			catch (Exception e)
			{
				Console.WriteLine("SetTrapReply: " + e.Message);
			}
		}
	}
}

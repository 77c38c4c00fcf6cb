/*
 * Walks one device's SNMP subtree under Key.Oid on a timer and passes every reply inside it to a
 * PrtAlertManager, which turns the replies into alert reports. A System.Timers.Timer drives a
 * three-state machine. After each GetNext the job waits WatchTimeout. A reply arriving through
 * SaveValue sends the next GetNext, starting from the returned OID. A timeout either resends the
 * request or, once Retry sends are used, ends the scan, collects the manager's reports and waits
 * WatchInterval before walking again. GetReport drains the collected reports, and TimeToRemove
 * decides from the scan and report counters. One lock guards all of this, because timer callbacks
 * and replies can arrive on different threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Timers;
using DalleVo.JetAdvice.PrinterMib;

namespace DalleVo.JetAdvice.DataCollector
{
	public class AlertWatcherJob : WatcherJob
	{
		/// <summary>
		/// Taken by OnTimer, SaveValue, GetReport, TimeToRemove and Dispose, so state changes from
		/// the timer and from replies never interleave.
		/// </summary>
		private object sync = new object();

		private ISnmpCmd cmd;
		private IPAddress Address;

		private System.Timers.Timer timer;
		/// <summary>
		/// req is the OID of the request in flight, and reqCnt counts how many times it has been
		/// sent; OnTimer compares reqCnt with Retry.
		/// </summary>
		private string req;
		private int reqCnt;

		private enum State
		{
			Created,
			WaitOnReply,
			WaitOnInterval,
		};

		private State state;
		/// <summary>
		/// Completed scans; GetReport returns null while this is 0.
		/// </summary>
		private int scans = 0;

		private PrtAlertManager alertManager;
		/// <summary>
		/// Reports collected over one or more scans, kept until GetReport turns them into a result
		/// and replaces the list.
		/// </summary>
		private List<PrtAlertManager.Report> pendingReports = new List<PrtAlertManager.Report>();
		private int reports = 0;

		public AlertWatcherJob(WatchKey Key)
			: base(Key)
		{
			RemoveIfEmpty = WatcherJob.DefaultRemoveIfEmpty;
			RunOnce = WatcherJob.DefaultRunOnce;

			WatchTimeout = WatcherJob.DefaultWatchTimeout;
			WatchInterval = WatcherJob.DefaultWatchInterval;
			Retry = WatcherJob.DefaultRetry;
			state = State.Created;
		}

		public override void Start(ISnmpCmd cmd, IAlertFilterFactory AlertFilterFactory)
		{
			Console.WriteLine("AlertWatcherJob:Start");
			lock (sync)
			{
				// Only the first Start does anything; a later call while the timer exists is
				// ignored.
				if (timer == null)
				{
					this.cmd = cmd;
					Address = IPAddress.Parse(Key.IP);
					timer = new Timer();
					timer.AutoReset = true;
					timer.Elapsed += OnTimer;
					StartWatch();
					alertManager = new PrtAlertManager(Key.IP, AlertFilterFactory);
				}
			}

		}

		private void Stop()
		{
			Console.WriteLine("AlertWatcherJob:Stop");
			// Swapping the field to null makes Stopped true at once, and a second Stop finds null
			// and returns.
			System.Timers.Timer t = System.Threading.Interlocked.Exchange(ref timer, null);

			if (t == null)
				return;
			t.Enabled = false;
			t.Elapsed -= OnTimer;
			t.Dispose();
		}

		private bool Stopped { get { return timer == null; } }

		private void StartWatch()
		{
			if (Stopped)
				return;

			state = State.WaitOnReply;
			GetNext(Key.Oid);
		}

		private void GetNext(string oid)
		{
			// A new OID is a new request, so its send count starts again at 1.
			req = oid;
			reqCnt = 1;
			cmd.GetNext(Address, Key.Community, req);
			TimerRestart(WatchTimeout);
		}

		private void RetryGetNext()
		{
			reqCnt++;
			cmd.GetNext(Address, Key.Community, req);
			TimerRestart(WatchTimeout);
		}

		private TimeSpan GetWatchInterval()
		{
            return WatchInterval;
        }

		private void OnTimer(object sender, ElapsedEventArgs e)
		{
			Console.WriteLine("OnTimer");
			lock (sync)
			{
				if (Stopped)
					return;

				// The timer is paused while handling; each branch re-arms it through TimerRestart
				// or by enabling it again.
				timer.Enabled = false;

				switch (state)
				{
					case State.Created:
						timer.Enabled = true;
						break;

					case State.WaitOnReply:
						// With the default Retry of 1, reqCnt is already 1, so 1 < 1 fails and the
						// first timeout ends the scan; with Retry 3 the request is resent twice.
						if (reqCnt < Retry)
							RetryGetNext();
						else
						{
							bool ReportingAllAlerts = false;
							if (RunOnce)
							{
								// Read all alerts this time
								// This will happen just before stopping
								// since  RunOnce = true
								ReportingAllAlerts = true;
							}

							// Collect PendingAlerts
							pendingReports.AddRange(alertManager.ReportAlerts(ReportingAllAlerts));
							scans++;
							state = State.WaitOnInterval;

							TimeSpan ts = GetWatchInterval();

							Console.WriteLine("AlertWatcherJob.OnTimer: Wait " + ts.TotalSeconds + " sec. before next Scan"); 
							
							TimerRestart(ts);
						}
						break;

					// The interval has passed, so a new walk starts from Key.Oid.
					case State.WaitOnInterval:
						StartWatch();
						break;
				}
			}
		}

		public override void SaveValue(string Oid, string Value)
		{
			lock (sync)
			{
				if (Stopped)
					return;
				timer.Enabled = false;

				// Replies that arrive between scans are ignored and the paused timer resumes.
				if (state != State.WaitOnReply)
				{
					timer.Enabled = true;
					return;
				}

				// A reply outside the subtree means the walk has left Key.Oid; no further request
				// is sent, so the next timeout ends the scan.
				if (!Oid.StartsWith(Key.Oid))
				{
					timer.Enabled = true;
					return;
				}

				// For example, if Key.Oid is ".1.3.6.1.2.1.43.18" and Oid is
				// ".1.3.6.1.2.1.43.18.1.1.2.1.5", then AlertOid is ".1.1.2.1.5".
				string AlertOid = Oid.Substring(Key.Oid.Length);

				alertManager.SaveValue(AlertOid, Value);

				// The next request continues from the returned OID, which resets reqCnt.
				GetNext(Oid);
			}
		}

		/// <summary>
		/// The timer is disabled before the interval is set, so the countdown always restarts from
		/// the full ts.
		/// </summary>
		private void TimerRestart(TimeSpan ts)
		{
			if (timer == null)
				return;

			timer.Enabled = false;
			timer.Interval = ts.TotalMilliseconds;
			timer.Enabled = true;
		}

		/// <summary>
		/// The type argument is not used. The report counter is increased even when null is
		/// returned, so TimeToRemove can see that a report was asked for.
		/// </summary>
		public override WatchJobResult GetReport(ReportType type)
		{
			lock (sync)
			{
				if (scans == 0)
					return null;

				reports++;

				if (pendingReports.Count > 0)
				{
					WatchJobResult report = new WatchJobResult(Key);
					report.DeviceStatus = WatchDeviceStatus.Value.Online;
					report.FullReport = false;
					report.OidReplies = new List<WatchOidReply>();

					foreach (var r in pendingReports)
					{
						WatchOidAction.Value report_value = WatchOidAction.Value.Added;
						switch (r.Action)
						{
							case PrtAlertManager.Report.ReportAction.Added:
								report_value = WatchOidAction.Value.Added;
								break;
							case PrtAlertManager.Report.ReportAction.Current:
								report_value = WatchOidAction.Value.Current;
								break;
							case PrtAlertManager.Report.ReportAction.Delete:
								report_value = WatchOidAction.Value.Delete;
								break;
							case PrtAlertManager.Report.ReportAction.Modified:
								report_value = WatchOidAction.Value.Modified;
								break;
						}

						PrtAlert p = r.Alert;

						// Each property becomes an OID suffix ".1.1.<column>.1.<index>", the same
						// shape that SaveValue strips; for Index 5, SeverityLevel goes out as
						// ".1.1.2.1.5".
						if (p.Index != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.1.1." + p.Index, p.Index.ToString()));
						if (p.SeverityLevel != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.2.1." + p.Index, ((int)p.SeverityLevel).ToString()));
						if (p.TrainingLevel != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.3.1." + p.Index, ((int)p.TrainingLevel).ToString()));
						if (p.Group != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.4.1." + p.Index, ((int)p.Group).ToString()));
						if (p.GroupIndex != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.5.1." + p.Index, p.GroupIndex.ToString()));

						if (p.Location != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.6.1." + p.Index, p.Location.ToString()));

						if (p.Code != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.7.1." + p.Index, ((int)p.Code).ToString()));
						if (p.Description != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.8.1." + p.Index, p.Description));
						if (p.Time != null)
							report.OidReplies.Add(new WatchOidReply(report_value, ".1.1.9.1." + p.Index, ((int)p.Time).ToString()));
					}

					// A fresh list is used so that each report is sent once.
					pendingReports = new List<PrtAlertManager.Report>();

					return report;
				}
				return null;
			}
		}

		public override bool TimeToRemove()
		{
			lock (sync)
			{
				if (Stopped)
					return false;

				if (RunOnce)
				{
					if (scans == 0)
						return false;

					if (reports == 0)
						return false;

					// As in the base, RunOnce ends after one scan and one report call regardless
					// of alerts still present.
					return true;
				}

				if (RemoveIfEmpty)
				{
					if (scans == 0)
						return false;

					if (reports == 0)
						return false;

					// With RemoveIfEmpty, the job stays while any alert has not been filtered to
					// the never-report time.
					if (alertManager.AnyImportantAlerts())
						return false;

					return true;
				}

				return false;
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Stopping the timer inside the lock means no OnTimer or SaveValue handling can start
		/// after Dispose returns.
		/// </summary>
		public override void Dispose()
		{
			lock (sync)
			{
				Stop();
			}
		}

		#endregion
	}

}

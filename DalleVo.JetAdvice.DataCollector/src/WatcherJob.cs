/*
 * Walks one device's SNMP subtree under Key.Oid on a timer, stores each reply inside it in a
 * DeviceOidSnapshot, and reports either the change since the last reported snapshot or the whole
 * snapshot. A System.Timers.Timer drives a three-state machine: each reply leads to the next
 * GetNext, and each timeout either resends the request or ends the scan. Ending a scan moves the
 * snapshot being filled into last and waits WatchInterval. GetReport compares last with the
 * snapshot reported before, and TimeToRemove uses the scan and report counters. One lock guards
 * all state shared by the timer callback and the public methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Timers;
using DalleVo.JetAdvice.PrinterMib;

namespace DalleVo.JetAdvice.DataCollector
{
	public class WatcherJob : IWatcherJob
	{
		public static readonly bool DefaultRemoveIfEmpty = false;
		public static readonly bool DefaultRunOnce = false;
		/// <summary>
		/// Defaults: wait 5 seconds for each reply and 5 minutes between scans; Retry 1 means one
		/// send per request and no resend.
		/// </summary>
		public static readonly TimeSpan DefaultWatchTimeout = TimeSpan.FromSeconds(5);
		public static readonly TimeSpan DefaultWatchInterval = TimeSpan.FromMinutes(5);
		public static readonly int DefaultRetry = 1;

		/// <summary>
		/// Private to this class, so a subclass that overrides the public methods uses its own
		/// lock.
		/// </summary>
		private object sync = new object();

		public WatchKey Key { get; set; }

		private TimeSpan _WatchTimeout;
		public TimeSpan WatchTimeout
		{
			get { return _WatchTimeout; }
			set { _WatchTimeout=value; }
		}

		public int Retry { get; set; }

		public TimeSpan WatchInterval { get; set; }
		public bool RemoveIfEmpty { get; set; }

		public bool RunOnce { get; set; }

		private ISnmpCmd cmd;
		private IPAddress Address;

		private System.Timers.Timer timer;
		private string req;
		private int reqCnt;

		private enum State
		{
			Created,
			WaitOnReply,
			WaitOnInterval,
		}
		private State state;

		private int scans = 0;
		/// <summary>
		/// Every reply of the running scan is counted, including one outside the subtree, and the
		/// count is copied to lastReplies when the scan ends; this separates a silent device from
		/// one with nothing under Key.Oid.
		/// </summary>
		private int currentReplies = 0;
		private int lastReplies = 0;
		private int reports = 0;

		/// <summary>
		/// reported is what the previous GetReport was based on, current is the snapshot being
		/// filled, and last is the latest finished scan, which is null when that scan had no
		/// replies inside the subtree.
		/// </summary>
		private DeviceOidSnapshot reported;
		private DeviceOidSnapshot current;
		private DeviceOidSnapshot last;

		private DateTime Created;

		public WatcherJob(WatchKey Key)
		{
			this.Key = Key;
			RemoveIfEmpty = WatcherJob.DefaultRemoveIfEmpty;
			RunOnce = WatcherJob.DefaultRunOnce;
			WatchTimeout = WatcherJob.DefaultWatchTimeout;
			WatchInterval = WatcherJob.DefaultWatchInterval;
			Retry = WatcherJob.DefaultRetry;

			Created = DateTime.Now;
			state = State.Created;
		}

		public virtual void Start(ISnmpCmd cmd, IAlertFilterFactory AlertFilterFactory)
		{
			Console.WriteLine("WatcherJob:Start");
			lock (sync)
			{
				if (timer == null)
				{
					this.cmd = cmd;
					Address = IPAddress.Parse(Key.IP);
					timer = new Timer();
					timer.AutoReset = true;
					timer.Elapsed += OnTimer;
					StartWatch();
				}
			}

		}

		private void Stop()
		{
			Console.WriteLine("WatcherJob:Stop");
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
			currentReplies = 0;
			GetNext(Key.Oid);
		}

		private void GetNext(string oid)
		{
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

		private void StopWatch()
		{
			Console.WriteLine("Stop Watch on "+Key.IP);

			// current is handed to last and cleared, so the next scan starts with an empty
			// snapshot.
			last = System.Threading.Interlocked.Exchange(ref current, null);
			lastReplies = System.Threading.Interlocked.Exchange(ref currentReplies, 0);

			scans++;
			state = State.WaitOnInterval;
			TimerRestart(WatchInterval);
		}

		private void OnTimer(object sender, ElapsedEventArgs e)
		{
			Console.WriteLine("OnTimer");
			lock (sync)
			{
				if (Stopped)
					return;

				timer.Enabled = false;

				switch (state)
				{
					case State.Created:
						timer.Enabled = true;
						break;

					case State.WaitOnReply:
						// With the default Retry of 1, the first timeout ends the scan because
						// reqCnt is already 1.
						if (reqCnt < Retry)
							RetryGetNext();
						else
							StopWatch();
						break;

					case State.WaitOnInterval:
						StartWatch();
						break;
				}

			}
		}

		public virtual void SaveValue(string Oid, string Value)
		{
			Console.WriteLine("Oid:" + Oid + "  Value:" + Value);
			lock (sync)
			{
				if (Stopped)
					return;
				timer.Enabled = false;

				if (state != State.WaitOnReply)
				{
					timer.Enabled = true;
					return;
				}

				// The reply is counted before the subtree check, so a device that answers only
				// outside Key.Oid still counts as responding.
				currentReplies++;

				if (!Oid.StartsWith(Key.Oid))
				{
					timer.Enabled = true;
					return;
				}

				// The snapshot is created on the first reply inside the subtree, so a scan with
				// none leaves last null.
				if (current == null)
					current = new DeviceOidSnapshot();

				string MibName = Oid.Substring(Key.Oid.Length);

				current.SaveValue(MibName, Value);

				GetNext(Oid);
			}
		}

		/// <summary>
		/// The interval is changed while the timer is disabled, so the countdown restarts from the
		/// full ts.
		/// </summary>
		private void TimerRestart(TimeSpan ts)
		{
			if (timer == null)
				return;
			timer.Enabled = false;
			Console.WriteLine("Set Timer to "+ts.TotalSeconds + " sec.");
			timer.Interval = ts.TotalMilliseconds;
			timer.Enabled = true;
		}

		public virtual WatchJobResult GetReport(ReportType type)
		{
			lock (sync)
			{
				if (Stopped)
					return null;

				if (scans == 0)
					return null;

				// With RemoveIfEmpty, an empty scan is reported in full, so its status still
				// reaches the caller.
				if ((last == null) && RemoveIfEmpty)
					type = ReportType.Total;

				WatchJobResult report = null;

				// The change report may be null; when it is not, it is marked as partial.
				if (type == ReportType.Changed)
				{
					report = DeviceChange.MakeChange(Key, reported, last);
					if (report != null)
						report.FullReport = false;
				}
				else if (type == ReportType.Total)
				{
					// make a full report from last
					report = new WatchJobResult(Key);
					// NoSnmpResponse is used only when the scan got no reply at all; replies only
					// outside the subtree give Online with an empty list.
					report.DeviceStatus = ((last == null) && (lastReplies == 0)) ? WatchDeviceStatus.Value.NoSnmpResponse : WatchDeviceStatus.Value.Online;
					report.FullReport = true;
					report.OidReplies = new List<WatchOidReply>();
					if ((last != null)&& (last.OidValues != null))
					{
						foreach (var val in last.OidValues)
							report.OidReplies.Add(new WatchOidReply(WatchOidAction.Value.Current, val.Key, val.Value));
					}
				}

				// reported moves forward even when no report is produced, so the next Changed
				// report compares with this scan.
				this.reported = last;
				if (report != null)
					reports++;
				return report;
			}
		}

		public virtual bool TimeToRemove()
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

					// RunOnce ends the job after a scan and a report, whatever the scan returned;
					// RemoveIfEmpty only when the last scan returned no values.
					return true;
				}

				if (RemoveIfEmpty)
				{
					if (scans == 0)
						return false;

					if (reports == 0)
						return false;

					// With RemoveIfEmpty, the job is removed after at least one scan and one
					// report only when the latest scan found no values in the subtree.
					if (last != null)
						return false;

					return true;
				}

				return false;
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Stopping the timer under the lock stops any further scans and reply handling.
		/// </summary>
		public virtual void Dispose()
		{
			lock (sync)
			{
				Stop();
			}
		}

		#endregion
	}

}

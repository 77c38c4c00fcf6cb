/*
 * Keeps the alert table for one device, built from SNMP replies, and decides on each scan which
 * alerts to report as added, deleted or current. SaveValue creates or updates an alert by its
 * index and marks it as seen. ReportAlerts is called once per finished scan: it gives new alerts a
 * reporting time through the alert filter, drops alerts not seen for several scans, and then
 * lowers every mark by one. AnyImportantAlerts answers whether any alert is left that the filter
 * has not set to never be reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DalleVo.JetAdvice.Common;
using DalleVo.JetAdvice.PrinterMib;

namespace DalleVo.JetAdvice.DataCollector
{
	internal class PrtAlertManager
	{
		private JaEventLogTrace Trace = new JaEventLogTrace();
		private IAlertFilterFactory AlertFilterFactory;
		/// <summary>
		/// Alerts seen so far, at most one per index, kept across scans.
		/// </summary>
		private List<PrtAlert> current = new List<PrtAlert>();
		private string ip;
		private int activeAlerts = 0;
		private int totalScans = 0;

		public PrtAlertManager(string ip, IAlertFilterFactory AlertFilterFactory)
		{
			this.ip = ip;
			this.AlertFilterFactory = AlertFilterFactory;
		}

		private AlertFilter GetFilter()
		{
			if (AlertFilterFactory == null)
				return null;
			return AlertFilterFactory.GetCurrentAlertFilter();
		}

		/// <summary>
		/// Oid is the part after the watched prefix, such as ".1.1.2.1.5"; Split gives "", "1",
		/// "1", "2", "1", "5", so part 3 is the column (2) and part 5 is the alert index (5); fewer
		/// parts or non-numeric parts throw.
		/// </summary>
		public void SaveValue(string Oid, string value)
		{
			string[] splitoid = Oid.Split('.');
			int ColumnPart = 3;
			int IndexPart = 5;
			int PrtAlertID = Int32.Parse(splitoid[ColumnPart]);
			int AlertIndex = Int32.Parse(splitoid[IndexPart]);

			// SingleOrDefault throws if two alerts share an index; creating an alert only when
			// none is found keeps the index unique.
			PrtAlert p = current.Where(tp => (tp.Index == AlertIndex)).SingleOrDefault();
			if (p == null)
			{
				p = new PrtAlert();
				current.Add(p);
				p.Index = AlertIndex;
			}

			p.SavePropVal(PrtAlertID, value);
			// Marked is set back to 1 on every reply. Since ReportAlerts subtracts 1 per scan and
			// removes alerts below -5, an alert seen in scan 1 has the value 1 at check 1, 0 at
			// check 2, and so on down to -6 at check 8, where it is removed after 7 scans without
			// a reply.
			p.Marked = 1;
		}

		public class Report
		{
			public enum ReportAction
			{
				Added = 1,
				Delete = 2,
				Modified = 3,
				Current = 4
			};
			public ReportAction Action { get; private set; }
			public PrtAlert Alert { get; private set; }
			public Report(ReportAction Action, PrtAlert Alert)
			{
				this.Action = Action;
				this.Alert = Alert;
			}
		};

		/// <summary>
		/// ReportAll adds a Current entry for every alert already reported, which AlertWatcherJob
		/// asks for in RunOnce mode.
		/// </summary>
		public List<Report> ReportAlerts(bool ReportAll)
		{
			var Filter = GetFilter();
			if (Filter == null)
				Console.WriteLine("No filter defined !!!!!!");
			List<Report> reports = new List<Report>();
			totalScans++;
			DateTime now = DateTime.UtcNow;

			// An alert with no reporting time has not been seen by the filter yet, so the filter
			// decides each alert's time only once.
			List<PrtAlert> newAlerts = current.Where(p => (p.ReportingDateTime == null)).ToList();
			foreach (PrtAlert PrintAlert in newAlerts)
			{
				{
					Console.WriteLine("========================");
					Console.WriteLine(ip + ": New Alert " + PrintAlert);
					Console.WriteLine("Code:" + PrintAlert.Code);
					Console.WriteLine("Group:" + PrintAlert.Group);
					Console.WriteLine("Desc:" + PrintAlert.Description??"");
		
					// Reporting capable of delaying or even discarding alerts; with no filter, now
					ReportingResult ReportResult = Filter != null ? Filter.Reporting(ip, PrintAlert) : new ReportingResult(ReportingResult.Now);						// Calculate any delay until reporting
					switch (ReportResult.When)
					{
						case ReportingResult.AlertReporting.Later:
							PrintAlert.ReportingDateTime = now + ReportResult.Delay;
							Console.WriteLine("Reporting Later:" + PrintAlert.ReportingDateTime);
							break;
						case ReportingResult.AlertReporting.Never:
							PrintAlert.ReportingDateTime = PrtAlert.ReportingDateTimeNever;
							Console.WriteLine("Reporting Never:" + PrintAlert.ReportingDateTime);
							break;
						case ReportingResult.AlertReporting.Now:
							PrintAlert.ReportingDateTime = now;
							Console.WriteLine("Reporting Now:");
							break;
					}// End Switch
					Trace.Information(TraceID.AlertWatch_NewAlert, ip, PrintAlert.ToString());
					Console.WriteLine("========================");
				}
			}//End Foreach

			// Report all alerts that are no longer active
			List<PrtAlert> outDated = current.Where(p => (p.Marked < -5)).ToList();
			foreach (PrtAlert AlertPrint in outDated)
			{
				Trace.Information(TraceID.AlertWatch_InactiveAlert, ip, AlertPrint.ToString());
				Console.WriteLine(ip+": Alert not active anymore: "+AlertPrint);
				// A Delete is sent only for alerts the server was told about; others are dropped
				// silently.
				if (AlertPrint.HasBeenReported)
				{
					Trace.Information(TraceID.AlertWatch_ReportInactivity, ip, AlertPrint.ToString());
					Console.WriteLine(ip+": Inform server that this alert is not active anymore");
					reports.Add(new Report(Report.ReportAction.Delete, AlertPrint));
				}
				current.Remove(AlertPrint);		// remove alert completely from list
			}

			foreach (PrtAlert AlertPrint in current)
			{
				// Report alerts that is newly added or exist at startup
				if (AlertPrint.HasBeenReported)
				{
					if (ReportAll)
					{
						Trace.Information(TraceID.AlertWatch_ReportAlert, ip, AlertPrint.ToString());
						reports.Add(new Report(Report.ReportAction.Current, AlertPrint));
					}
				}
				else
				{
					// Report
					if (AlertPrint.ReportNow(now))
					{
						Trace.Information(TraceID.AlertWatch_ReportAlert, ip, AlertPrint.ToString());
						Console.WriteLine(ip + ": Report this alert " + AlertPrint);
						reports.Add(new Report(Report.ReportAction.Added, AlertPrint));
						AlertPrint.HasBeenReported = true;
					}
				}
			}// End Foreach

			// The count is taken after outdated alerts have been removed.
			activeAlerts = current.Count();
			
			foreach (PrtAlert p in current)
				p.Marked -= 1;										// Decrement marked value

			return reports;											// Return Report
		}//End

		/// <summary>
		/// Check if any alert are present which are not typical 
		/// generated by the normal functioning of an MFD. 
		/// 
		/// E.g. Media too small, out of Ink etc .
		/// </summary>
		public bool AnyImportantAlerts()
		{
			// An alert counts when its reporting time is still unset or is anything other than the
			// never value, so only alerts the filter marked Never are ignored.
			PrtAlert important = current.Where(p => (((p.ReportingDateTime == null) || (p.ReportingDateTime != PrtAlert.ReportingDateTimeNever)))).FirstOrDefault();
			return important != null;
		}
	}

}

using System;
using DalleVo.JetAdvice.PrinterMib;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// A job the watch collector (DCWatcher) runs: started with the collector as its ISnmpCmd, fed
	/// the values of its device's replies, asked for a report on every pass and dropped once
	/// TimeToRemove says so.
	/// </summary>
	public interface IWatcherJob : IDisposable
	{
		WatchKey Key { get; }
		void Start(ISnmpCmd cmd, IAlertFilterFactory AlertFilterFactory);
		void SaveValue(string Oid, string Value);
		WatchJobResult GetReport(ReportType type);
		bool TimeToRemove();
	}
}

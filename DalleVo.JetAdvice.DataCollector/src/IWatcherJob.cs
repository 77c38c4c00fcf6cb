using System;
using DalleVo.JetAdvice.PrinterMib;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// A job the watch collector (DCWatcher) runs: started with an ISnmpCmd of its own, fed the
	/// values of the replies to its requests, asked for a report on every pass and dropped once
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

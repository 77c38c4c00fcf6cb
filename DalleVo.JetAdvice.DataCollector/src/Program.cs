using System;
using System.IO;
using DalleVo.JetAdvice.Common;
using WELTERIX.JA.DataCollector.Config;
using WELTERIX.JA.Logger;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// The data collector service: runs a DataCollectorRunner until a Stop job; a Restart job
	/// (Reload) runs a new one. The optional argument is the settings file (default: the
	/// DataCollectorSettings file beside the program); Collect.txt is written beside it. The file
	/// logger saves what it still holds when the program ends.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			string settingsFile = (args.Length > 0) ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataCollectorSettings.DefaultFileName);
			DataCollectorSettings settings = new DataCollectorSettings(settingsFile);
			string dataPath = Path.GetDirectoryName(Path.GetFullPath(settingsFile));

			new JaEventLogTrace().Information(TraceID.ServiceStarted);
			try
			{
				while (new DataCollectorRunner(settings, dataPath).RunService() != RunnerResult.Stop)
				{
				}
			}
			finally
			{
				FileLoggerWriter.Close();
			}
		}
	}
}

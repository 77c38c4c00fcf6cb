using System;
using System.Collections.Generic;

namespace DalleVo.JetAdvice.DataCollector
{
	public enum ReportType
	{
		Changed,
		Total
	}

	public static class WatchDeviceStatus
	{
		public enum Value
		{
			Online,
			NoSnmpResponse
		}
	}

	public static class WatchOidAction
	{
		public enum Value
		{
			Added,
			Current,
			Delete,
			Modified
		}
	}

	public class WatchOidReply
	{
		public WatchOidReply(WatchOidAction.Value action, string oid, string value)
		{
			Action = action;
			Oid = oid;
			Value = value;
		}

		public WatchOidAction.Value Action { get; private set; }
		public string Oid { get; private set; }
		public string Value { get; private set; }
	}

	/// <summary>
	/// One report of a watch job: a full report lists every value as Current, a change report
	/// only what was Added, Modified or Deleted since the report before.
	/// </summary>
	public class WatchJobResult
	{
		public WatchJobResult(WatchKey Key)
		{
			this.Key = Key;
		}

		public WatchKey Key { get; private set; }
		public WatchDeviceStatus.Value DeviceStatus { get; set; }
		public bool FullReport { get; set; }
		public List<WatchOidReply> OidReplies { get; set; }
	}
}

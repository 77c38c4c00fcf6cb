using System;
using System.Collections.Generic;

namespace DalleVo.JetAdvice.DataCollector
{
	public static class DeviceChange
	{
		/// <summary>
		/// The entries that turn the reported snapshot into the last one: OIDs only in last are
		/// Added, OIDs with another value Modified, OIDs only in reported Delete (with the value
		/// last reported). Either snapshot may be null (nothing). Null when nothing changed.
		/// </summary>
		public static WatchJobResult MakeChange(WatchKey key, DeviceOidSnapshot reported, DeviceOidSnapshot last)
		{
			var before = (reported != null && reported.OidValues != null) ? reported.OidValues : new Dictionary<string, string>();
			var now = (last != null && last.OidValues != null) ? last.OidValues : new Dictionary<string, string>();
			var replies = new List<WatchOidReply>();

			foreach (var val in now)
			{
				string old;
				if (!before.TryGetValue(val.Key, out old))
					replies.Add(new WatchOidReply(WatchOidAction.Value.Added, val.Key, val.Value));
				else if (old != val.Value)
					replies.Add(new WatchOidReply(WatchOidAction.Value.Modified, val.Key, val.Value));
			}
			foreach (var val in before)
			{
				if (!now.ContainsKey(val.Key))
					replies.Add(new WatchOidReply(WatchOidAction.Value.Delete, val.Key, val.Value));
			}

			if (replies.Count == 0)
				return null;

			WatchJobResult result = new WatchJobResult(key);
			result.DeviceStatus = WatchDeviceStatus.Value.Online;
			result.OidReplies = replies;
			return result;
		}
	}
}

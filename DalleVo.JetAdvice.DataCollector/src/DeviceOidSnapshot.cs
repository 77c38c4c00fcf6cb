using System;
using System.Collections.Generic;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// The values one device gave in one scan, by OID (or by the OID part below a watched
	/// subtree); a repeated OID keeps the latest value.
	/// </summary>
	public class DeviceOidSnapshot
	{
		public Dictionary<string, string> OidValues { get; private set; }

		public DeviceOidSnapshot()
		{
			OidValues = new Dictionary<string, string>();
		}

		public void SaveValue(string mibName, string value)
		{
			OidValues[mibName] = value;
		}
	}
}

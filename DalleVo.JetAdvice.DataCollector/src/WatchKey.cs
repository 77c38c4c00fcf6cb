using System;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// What a watch job is told about: a device's IP, the community to ask with and the OID
	/// subtree to walk.
	/// </summary>
	public class WatchKey
	{
		public WatchKey(string IP, string Community, string Oid)
		{
			this.IP = IP;
			this.Community = Community;
			this.Oid = Oid;
		}

		public string IP { get; private set; }
		public string Community { get; private set; }
		public string Oid { get; private set; }
	}
}

using System;
using System.Net;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// Sends SNMP requests on behalf of a job; the answers come back through whoever owns the
	/// session: DCDiscover hands them to the jobs of the answering address, DCWatcher to the job
	/// whose request they answer.
	/// </summary>
	public interface ISnmpCmd
	{
		void Get(IPAddress Address, string community, string oid);
		void GetNext(IPAddress Address, string community, string oid);
	}
}

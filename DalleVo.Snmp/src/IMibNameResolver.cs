namespace DalleVo.Snmp
{
	/// <summary>
	/// Turns OID text into arcs and arcs into a readable name; MibTree implements it and TagOid uses
	/// it.
	/// </summary>
	public interface IMibNameResolver
	{
		/// <summary>
		/// The arcs of a dotted ("1.3.6.1") or name-led ("hp.2.4") OID.
		/// </summary>
		uint[] Parse(string oid);

		/// <summary>
		/// The readable form of the arcs.
		/// </summary>
		string ToName(uint[] MibVal);
	}
}

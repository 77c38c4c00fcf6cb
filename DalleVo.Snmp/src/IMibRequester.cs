namespace DalleVo.Snmp
{
	/// <summary>
	/// Marks a class that sends MIB requests (Session); no caller needs a member of it.
	/// </summary>
	public interface IMibRequester
	{
	}
}

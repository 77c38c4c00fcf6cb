namespace WELTERIX.SNMP
  {
  /// <summary>
  /// Creates the sessions of a data collector: one that receives traps, one that sends requests.
  /// </summary>
  public interface ISessionFactory
    {
    ISessionTrap CreateTrapSession(int msekPerPacket);
    ISessionUDP CreateUDPSession(int msekPerPacket);
    }
  }

using DalleVo.Snmp;
namespace WELTERIX.SNMP
  {
  /// <summary>
  /// Factory to create a session.
  /// </summary>
  public class SessionFactory : ISessionFactory
    {
    /// <summary>
    /// Create Trap session
    /// </summary>
    /// <param name="msekPerPacket">Timeout per packet.</param>
    public ISessionTrap CreateTrapSession(int msekPerPacket)
      {
      // Both factory methods pass true as the second Session argument, so trap and UDP sessions
      // are built the same way.
      return new Session(msekPerPacket, true);
      }
    /// <summary>
    /// Create UDP session
    /// </summary>
    /// <param name="msekPerPacket">Timeout per packet.</param>
    public ISessionUDP CreateUDPSession(int msekPerPacket)
      {
      return new Session(msekPerPacket, true);
      }
    }
  }

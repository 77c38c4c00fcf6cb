using System;
using System.Net;
using DalleVo.Snmp;

namespace WELTERIX.SNMP
  {
  /// <summary>
  /// What a request sender uses of a session: send Get / GetNext requests, then take each reply
  /// received (null when none is waiting).
  /// </summary>
  public interface ISessionUDP : IDisposable
    {
    void Get(IPAddress Address, string community, string oid);
    void GetNext(IPAddress Address, string community, string oid);
    Reply GetNextReply();
    }
  }

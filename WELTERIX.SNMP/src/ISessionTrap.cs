using System;
using DalleVo.Snmp;

namespace WELTERIX.SNMP
  {
  /// <summary>
  /// What a trap collector uses of a session: set TrapPort, enable traps, then take each trap
  /// received (null when none is waiting).
  /// </summary>
  public interface ISessionTrap : IDisposable
    {
    int TrapPort { get; set; }
    bool TrapsEnabled { get; set; }
    Reply GetNextTrap();
    }
  }

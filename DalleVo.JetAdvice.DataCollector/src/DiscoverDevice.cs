using System;

namespace DalleVo.JetAdvice.DataCollector
{
    /// <summary>
    /// A device that answered a discover, with the values it gave.
    /// </summary>
    public class DiscoverDevice
    {
        public enum Notifications
        {
            /// <summary>The address answered the ping for the first time.</summary>
            Found
        }

        public delegate void DeviceReportEventHandler(DiscoverDevice sender, DeviceOidSnapshot ss);
        public delegate void DeviceNotifyEventHandler(DiscoverDevice sender, DiscoverDevice.Notifications ss);

        public DiscoverDevice(string IP)
        {
            this.IP = IP;
            Snapshot = new DeviceOidSnapshot();
        }

        public string IP { get; private set; }
        public DeviceOidSnapshot Snapshot { get; private set; }
    }
}

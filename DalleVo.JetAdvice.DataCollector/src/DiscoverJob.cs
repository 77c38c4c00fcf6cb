using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Timers;
using DalleVo.Net;

namespace DalleVo.JetAdvice.DataCollector
{
    /// <summary>
    /// Discovers the devices of an address range or list: each address gets the ping Get, the
    /// first answer from an address makes its DiscoverDevice, which is then asked for the discover
    /// OIDs. When no answer has come for the silence period, every device found is reported and
    /// the job is Done.
    /// </summary>
    public class DiscoverJob : IDisposable
    {
        private object sync = new object();
        private IpRange range;
        private List<string> addresses;
        private Dictionary<string, DiscoverDevice> devices = new Dictionary<string, DiscoverDevice>();
        private ISnmpCmd cmd;
        private DiscoverOids oids;
        private System.Timers.Timer timer;
        private volatile bool done;

        public event DiscoverDevice.DeviceNotifyEventHandler DeviceNotifyEH;
        public event DiscoverDevice.DeviceReportEventHandler DeviceReportEH;

        public DiscoverJob(IpRange range, string community)
        {
            this.range = range;
            Community = community;
            Key = community + "@" + range.ToString();
        }

        public DiscoverJob(IEnumerable<string> addresses, string community)
        {
            this.addresses = addresses.ToList();
            Community = community;
            Key = community + "@" + string.Join(",", this.addresses);
        }

        public string Community { get; private set; }

        /// <summary>
        /// Equal for two jobs over the same addresses with the same community.
        /// </summary>
        public string Key { get; private set; }

        public int NumOfDevices { get { lock (sync) { return devices.Count; } } }

        /// <summary>
        /// Set once every device found has been reported.
        /// </summary>
        public bool Done { get { return done; } }

        public bool Contains(string ip)
        {
            if (range != null)
                return range.Contains(ip);
            return addresses.Contains(ip);
        }

        private IEnumerable<string> Addresses()
        {
            if (range == null)
                return addresses;
            List<string> all = new List<string>();
            foreach (Ip ip in range)
                all.Add(ip.ToString());
            return all;
        }

        /// <summary>
        /// The silence period is the DCDiscover's SilencePeriodBeforeDone when cmd is one, else
        /// the default. A second Start is ignored.
        /// </summary>
        public void Start(ISnmpCmd cmd, string pingOid, DiscoverOids oids)
        {
            lock (sync)
            {
                if (timer != null || done)
                    return;
                this.cmd = cmd;
                this.oids = oids;
                DCDiscover dc = cmd as DCDiscover;
                TimeSpan silence = (dc != null) ? dc.SilencePeriodBeforeDone : DCDiscover.DefaultSilencePeriodBeforeDone;
                timer = new System.Timers.Timer(silence.TotalMilliseconds);
                timer.AutoReset = false;
                timer.Elapsed += OnSilence;
                foreach (string ip in Addresses())
                    cmd.Get(IPAddress.Parse(ip), Community, pingOid);
                timer.Start();
            }
        }

        public void SaveValue(string ip, string oid, string value)
        {
            DiscoverDevice device;
            bool found = false;
            lock (sync)
            {
                if (timer == null)
                    return;
                if (!devices.TryGetValue(ip, out device))
                {
                    device = new DiscoverDevice(ip);
                    devices.Add(ip, device);
                    found = true;
                }
                device.Snapshot.SaveValue(oid, value);
                // every answer starts the silence period again
                timer.Stop();
                timer.Start();
                if (found)
                {
                    IPAddress address = IPAddress.Parse(ip);
                    foreach (string o in oids)
                        cmd.Get(address, Community, o);
                }
            }
            if (found && DeviceNotifyEH != null)
                DeviceNotifyEH(device, DiscoverDevice.Notifications.Found);
        }

        private void OnSilence(object sender, ElapsedEventArgs e)
        {
            List<DiscoverDevice> found;
            lock (sync)
            {
                if (timer == null)
                    return;
                StopTimer();
                found = devices.Values.ToList();
            }
            foreach (DiscoverDevice device in found)
            {
                if (DeviceReportEH != null)
                    DeviceReportEH(device, device.Snapshot);
            }
            done = true;
        }

        private void StopTimer()
        {
            timer.Elapsed -= OnSilence;
            timer.Dispose();
            timer = null;
        }

        public void Dispose()
        {
            lock (sync)
            {
                if (timer != null)
                    StopTimer();
            }
        }
    }
}

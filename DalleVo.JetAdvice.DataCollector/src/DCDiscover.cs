/*
 * Runs SNMP discovery jobs over one shared session on background threads. The constructor starts
 * Go, which opens the session and starts ReadData. Every five seconds Go moves jobs queued by
 * AddJob into the active list, skipping any whose Key matches a running job. ReadData routes each
 * error-free reply's values to every active job that contains the reply's address. Jobs send their
 * requests back through Get and GetNext, and their device events are re-raised to this object's
 * subscribers. Dispose stops both loops and disposes the active jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;
using DalleVo.Snmp;

namespace DalleVo.JetAdvice.DataCollector
{
    public class DCDiscover : ISnmpCmd, IDisposable
    {
        /// <summary>
        /// Zero, unlike DC's default of one. Go reads MSekPerPacket when it creates the session, so
        /// a value set after construction may come too late to take effect.
        /// </summary>
        public static readonly int DefaultMSekPerPacket = 0;
        public static readonly TimeSpan DefaultSilencePeriodBeforeDone = TimeSpan.FromSeconds(10);
        public static readonly string DefaultPingOid = "1.3.6.1.2.1.1.1.0";
        public static readonly DiscoverOids DefaultDiscoverOids = new DiscoverOids() {
            "1.3.6.1.2.1.1.2.0",
            "1.3.6.1.2.1.1.3.0",
            "1.3.6.1.2.1.1.5.0",
            "1.3.6.1.2.1.13.8.1.1.2.4",
            "1.3.6.1.2.1.2.2.1.6.1",
            "1.3.6.1.2.1.2.2.1.6.2",
            "1.3.6.1.2.1.2.2.1.6.3",
            "1.3.6.1.2.1.2.2.1.6.4",
            "1.3.6.1.2.1.25.3.2.1.3.1",
            "1.3.6.1.2.1.43.5.1.1.17.1",
            "1.3.6.1.4.1.11.2.3.9.1.1.7.0",
            "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.1.0",
            "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.2.0",
            "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0",
            "1.3.6.1.4.1.11.2.4.3.1.10.0",
            "1.3.6.1.4.1.11.2.4.3.13.1.0",
            "1.3.6.1.4.1.1129.2.3.50.1.2.4.1.28.1.1",
            "1.3.6.1.4.1.1347.43.5.1.1.1.1",
            "1.3.6.1.4.1.1347.43.5.1.1.28.1",
            "1.3.6.1.4.1.1602.1.1.1.1.0",
            "1.3.6.1.4.1.18334.1.1.1.1.6.2.1.0",
            "1.3.6.1.4.1.18334.1.1.1.2.1.17.2.1",
            "1.3.6.1.4.1.2001.1.1.1.1.1.3530.0",
            "1.3.6.1.4.1.2001.1.1.1.1.11.1.10.45.0",
            "1.3.6.1.4.1.2136.1.1.1.1.0",
            "1.3.6.1.4.1.2136.1.1.1.3.1.0",
            "1.3.6.1.4.1.236.11.5.1.1.1.1.0",
            "1.3.6.1.4.1.236.11.5.1.1.1.4.0",
            "1.3.6.1.4.1.253.8.53.3.2.1.2.1",
            "1.3.6.1.4.1.2590.1.1.2.1.5.7.14.2.1.1.2",
            "1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1",
            "1.3.6.1.4.1.367.3.2.1.1.1.5.0",
            "1.3.6.1.4.1.367.3.2.1.1.1.7.0",
            "1.3.6.1.4.1.367.3.2.1.2.1.4.0",
            "1.3.6.1.4.1.641.2.1.2.1.2.1",
            "1.3.6.1.4.1.641.2.1.2.1.3.1",
            "1.3.6.1.4.1.641.2.1.2.1.3.2",
            "1.3.6.1.4.1.641.2.1.2.1.3.3",
            "1.3.6.1.4.1.641.2.1.2.1.6.1",
            "1.3.6.1.4.1.77.1.1.1.0",
            "1.3.6.1.4.1.77.1.1.2.0",
            "1.3.6.1.4.1.77.1.1.3.0"
        };

        /// <summary>
        /// Backing delegates for the public events; the jobs' events reach them through
        /// OnDeviceReport and OnDeviceNotify.
        /// </summary>
        private DiscoverDevice.DeviceReportEventHandler deviceReportEH;
        private DiscoverDevice.DeviceNotifyEventHandler deviceNotifyEH;
        public event DiscoverDevice.DeviceReportEventHandler DeviceReportEH
        {
            add { deviceReportEH += value; }
            remove { deviceReportEH -= value; }
        }
        public event DiscoverDevice.DeviceNotifyEventHandler DeviceNotifyEH
        {
            add { deviceNotifyEH += value; }
            remove { deviceNotifyEH -= value; }
        }
        public event DiscoverReplyEventHandler DiscoverReplyEH;

        public DiscoverOids DiscoverOids { get; set; }
        public string PingOid { get; set; }
        public TimeSpan SilencePeriodBeforeDone { get; set; }
        public int MSekPerPacket { get; set; }

        private Session session;
        private volatile bool Aborted = false;
        /// <summary>
        /// Active jobs, read by ReadData and changed by Go and KillAllJobs, so every access takes
        /// its lock; newJobs is the hand-off queue that AddJob fills.
        /// </summary>
        private List<DiscoverJob> jobs = new List<DiscoverJob>();
        private List<DiscoverJob> newJobs = new List<DiscoverJob>();
        public DCDiscover()
        {
            DiscoverOids = DefaultDiscoverOids;
            PingOid = DefaultPingOid;
            SilencePeriodBeforeDone = DefaultSilencePeriodBeforeDone;
            MSekPerPacket = DefaultMSekPerPacket;

            // The thread starts after the properties get their defaults, so Go sees them. The
            // thread reference is not kept, and the loop ends only through Aborted.
            Thread MyThread = new System.Threading.Thread(new ThreadStart(Go));
            MyThread.Start();
        }

        /// <summary>
        /// Only queues the job; Go starts it on its next pass, up to five seconds later.
        /// </summary>
        public void AddJob(DiscoverJob job)
        {
            lock (newJobs) { newJobs.Add(job); }
        }

        private void DoStats()
        {
            int ipCount = 0;
            foreach (DiscoverJob job in jobs)
            {
                ipCount += job.NumOfDevices;
            }
        }
        private void ReadData()
        {
            while (!Aborted)
            {
                // A null reply means none is waiting, so the loop sleeps 10 ms before polling
                // again; replies with a non-zero error are dropped.
                Reply r = session.GetNextReply();
                if (r != null)
                {
                    if (r.error() == 0)
                    {
                        var IP = r.Address.ToString();
                        var myJobs = new List<DiscoverJob>();
                        // Copies the matching jobs under the lock so that SaveValue runs without
                        // holding it. A reply from an address that two jobs contain is saved to
                        // both.
                        lock (jobs) { myJobs = jobs.Where(p => p.Contains(IP)).ToList(); }
                        string Oid;
                        string Value;

                        foreach (TagVarBind tvb in r)
                        {
                            Oid = tvb.Id.ToString();
                            Value = tvb.Value.ToString();
                            foreach (DiscoverJob job in myJobs)
                            {
                                job.SaveValue(IP, Oid, Value);
                            }
                        }
                    }
                }
                else 
                {
                    Thread.Sleep(10);
                }
            }
        }

        private void Go()
        {
            // The using block disposes the session once Aborted ends this loop; ReadData polls the
            // same session on its own thread and stops on the same flag.
            using (session = new Session(MSekPerPacket, true))
            {
                Thread readThread = new Thread(new ThreadStart(ReadData));
                readThread.Start();

                while (!Aborted)
                {
                    // Go is the only code that nests these locks, and it always takes newJobs
                    // before jobs.
                    lock (newJobs)
                    {
                        while (newJobs.Count > 0)
                        {
                            DiscoverJob job = newJobs[0];
                            newJobs.RemoveAt(0);
                            lock (jobs)
                            {
                                foreach (DiscoverJob aJob in jobs)
                                {
                                    // Each accepted job is added to jobs before the next one is
                                    // checked, so two queued jobs with the same Key still start
                                    // only one. A rejected job is never wired or started.
                                    if (job.Key.Equals(aJob.Key))
                                    {
                                        job = null;
                                        break;
                                    }
                                }
                                if (job != null)
                                {
                                    job.DeviceNotifyEH += OnDeviceNotify;// (DiscoverDevice sender, DiscoverDevice.Notifications ss);
                                    job.DeviceReportEH += OnDeviceReport;// (DiscoverDevice sender, DeviceOidSnapshot ss);
                                    job.Start(this, PingOid, DiscoverOids);
                                    jobs.Add(job);
                                }
                            }
                        }
                    }
                    // This five-second wait also bounds how long Dispose takes to stop this loop.
                    Thread.Sleep(5000);
                }
            }
        }

        public void KillAllJobs()
        {
            lock (jobs)
            {
                // Empties the list under the jobs lock and disposes each job as it is removed.
                while (jobs.Count > 0)
                {
                    DiscoverJob job = jobs[0];
                    jobs.Remove(job);
                    job.Dispose();
                }
            }
        }
        private void OnDeviceReport(DiscoverDevice sender, DeviceOidSnapshot ss)
        {
            if (deviceReportEH != null) { deviceReportEH(sender, ss); }
        }
        private void OnDeviceNotify(DiscoverDevice sender, DiscoverDevice.Notifications ss)
        {
            if (deviceNotifyEH != null) { deviceNotifyEH(sender, ss); }
        }
        /// <summary>
        /// Does nothing until Go has created the session, so requests made just after construction
        /// are dropped without notice.
        /// </summary>
        public void GetNext(IPAddress Address, string community, string oid)
        {
            if(session!=null)
                session.GetNext(Address, community, oid);
        }

        public void Get(IPAddress Address, string community, string oid)
        {
            if (session != null)
                session.Get(Address, community, oid);
        }
        /// <summary>
        /// Sets Aborted so Go and ReadData leave their loops, drops DiscoverReplyEH subscribers and
        /// disposes the active jobs. Jobs still queued in newJobs are not disposed.
        /// </summary>
        public void Dispose()
        {
            Aborted = true;
            DiscoverReplyEH = null;
            KillAllJobs();
        }
    }
}

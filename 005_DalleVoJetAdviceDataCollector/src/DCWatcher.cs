using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using DalleVo.JetAdvice.Common;
using DalleVo.JetAdvice.PrinterMib;
using DalleVo.Snmp;

namespace DalleVo.JetAdvice.DataCollector
{
    public delegate void WatchReportEventHandler(object sender, List<WatchJobResult> reports);

    /// <summary>
    /// The collector thread for watch jobs (WatcherJob, AlertWatcherJob): it starts the jobs it is
    /// given with itself as their ISnmpCmd, a reader thread hands the varbinds of every reply to
    /// the jobs of the replying address, and every pass collects the jobs' change reports, raises
    /// WatchReportEH with them and drops the jobs whose TimeToRemove is true.
    /// </summary>
    public class DCWatcher : DC, ISnmpCmd, IDisposable
    {
        public event WatchReportEventHandler WatchReportEH;
        private JaEventLogTrace Trace = new JaEventLogTrace();
        private IAlertFilterFactory AlertFilterFactory;
        private Session session;
        private List<IWatcherJob> jobs = new List<IWatcherJob>();
        private List<IWatcherJob> newJobs = new List<IWatcherJob>();

        public DCWatcher(IAlertFilterFactory AlertFilterFactory)
            : base("DCWatcher.Go")
        {
            this.AlertFilterFactory = AlertFilterFactory;
        }

        /// <summary>
        /// Queued; the job is started on the next pass, within about a second.
        /// </summary>
        public void AddJob(IWatcherJob job)
        {
            lock (newJobs) { newJobs.Add(job); }
        }

        public int NumOfJobs
        {
            get
            {
                lock (newJobs) lock (jobs) { return newJobs.Count + jobs.Count; }
            }
        }

        protected override bool AnyJobs()
        {
            lock (newJobs) { return newJobs.Count > 0; }
        }

        protected override void PerformJob()
        {
            lock (newJobs)
            {
                while (newJobs.Count > 0)
                {
                    IWatcherJob job = newJobs[0];
                    newJobs.RemoveAt(0);
                    lock (jobs) { jobs.Add(job); }
                    Trace.Information(TraceID.WatcherAddJob, job.Key.IP, job.Key.Oid);
                    job.Start(this, AlertFilterFactory);
                }
            }
        }

        protected override void DeliverJob()
        {
            List<IWatcherJob> myJobs;
            lock (jobs) { myJobs = jobs.ToList(); }

            List<WatchJobResult> reports = new List<WatchJobResult>();
            bool removed = false;
            foreach (IWatcherJob job in myJobs)
            {
                WatchJobResult report = job.GetReport(ReportType.Changed);
                if (report != null)
                    reports.Add(report);
                if (job.TimeToRemove())
                {
                    lock (jobs) { jobs.Remove(job); }
                    Trace.Information(TraceID.WatcherRemoveIP, job.Key.IP, job.Key.Oid);
                    job.Dispose();
                    removed = true;
                }
            }
            if (removed)
                Trace.Information(TraceID.WatcherJobsLeft, NumOfJobs);

            if (reports.Count > 0)
            {
                Trace.Information(TraceID.NumOfWatcherReportToSend, reports.Count);
                WatchReportEventHandler eh = WatchReportEH;
                if (eh != null) eh(this, reports);
            }
        }

        /// <summary>
        /// The session lives as long as the loop; the reader thread ends with it.
        /// </summary>
        protected override void Go()
        {
            using (session = new Session(MSekPerPacket, true))
            {
                Thread readThread = new Thread(new ThreadStart(ReadData));
                readThread.Name = "DCWatcher.ReadData";
                readThread.Start();
                base.Go();
                readThread.Join();
            }
            KillAllJobs();
        }

        private void ReadData()
        {
            while (!Aborted)
            {
                Reply r = session.GetNextReply();
                if (r == null)
                {
                    Thread.Sleep(10);
                    continue;
                }
                // Replies carrying an SNMP error (e.g. the end of the MIB) reach no job; the job's
                // timeout ends its scan.
                if (r.error() != 0)
                    continue;
                string IP = r.Address.ToString();
                List<IWatcherJob> myJobs;
                lock (jobs) { myJobs = jobs.Where(p => p.Key.IP == IP).ToList(); }
                foreach (TagVarBind tvb in r)
                {
                    string Oid = tvb.Id.ToString();
                    string Value = tvb.Value.ToString();
                    foreach (IWatcherJob job in myJobs)
                        job.SaveValue(Oid, Value);
                }
            }
        }

        private void KillAllJobs()
        {
            lock (newJobs) { newJobs.Clear(); }
            lock (jobs)
            {
                foreach (IWatcherJob job in jobs)
                    job.Dispose();
                jobs.Clear();
            }
        }

        /// <summary>
        /// Calls made before the loop has opened the session are ignored.
        /// </summary>
        public void GetNext(IPAddress Address, string community, string oid)
        {
            Session s = session;
            if (s != null)
                s.GetNext(Address, community, oid);
        }

        public void Get(IPAddress Address, string community, string oid)
        {
            Session s = session;
            if (s != null)
                s.Get(Address, community, oid);
        }

        /// <summary>
        /// Signals the loop; within about a second it stops, and the jobs are disposed.
        /// </summary>
        public void Dispose()
        {
            Aborted = true;
            WatchReportEH = null;
        }
    }
}

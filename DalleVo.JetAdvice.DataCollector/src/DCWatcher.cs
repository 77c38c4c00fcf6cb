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
    /// The collector thread for watch jobs (WatcherJob, AlertWatcherJob): it starts each job it is
    /// given with an ISnmpCmd of the job's own, a reader thread hands the varbinds of a reply to
    /// the job whose last request it answers, and every pass collects the jobs' change reports,
    /// raises WatchReportEH with them and drops the jobs whose TimeToRemove is true.
    /// </summary>
    public class DCWatcher : DC, IDisposable
    {
        public event WatchReportEventHandler WatchReportEH;
        private JaEventLogTrace Trace = new JaEventLogTrace();
        private IAlertFilterFactory AlertFilterFactory;
        private Session session;
        private List<IWatcherJob> jobs = new List<IWatcherJob>();
        private List<IWatcherJob> newJobs = new List<IWatcherJob>();
        // the request id of each job's last request
        private Dictionary<IWatcherJob, long> requests = new Dictionary<IWatcherJob, long>();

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
                    job.Start(new JobCmd(this, job), AlertFilterFactory);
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
                    lock (requests) { requests.Remove(job); }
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
                IWatcherJob job;
                lock (requests) { job = requests.FirstOrDefault(p => p.Value == r.RequestId).Key; }
                if (job == null)
                    continue;
                foreach (TagVarBind tvb in r)
                    job.SaveValue(tvb.Id.ToString(), tvb.Value.ToString());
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
        /// The request id is the job's last before the message is sent, so no reply can come
        /// first. Calls made before the loop has opened the session are ignored.
        /// </summary>
        private void Send(IWatcherJob job, IPAddress Address, SnmpMessage message)
        {
            Session s = session;
            if (s == null)
                return;
            lock (requests) { requests[job] = message.Pdu.RequestId; }
            s.SendTo(Address, message.Encode());
        }

        /// <summary>
        /// The ISnmpCmd a job is started with: its requests are sent as the job's own.
        /// </summary>
        private class JobCmd : ISnmpCmd
        {
            private DCWatcher watcher;
            private IWatcherJob job;

            public JobCmd(DCWatcher watcher, IWatcherJob job)
            {
                this.watcher = watcher;
                this.job = job;
            }

            public void GetNext(IPAddress Address, string community, string oid)
            {
                watcher.Send(job, Address, SnmpMessage.GetNext(new TagOid(oid), community, null));
            }

            public void Get(IPAddress Address, string community, string oid)
            {
                watcher.Send(job, Address, SnmpMessage.Get(new TagOid(oid), community, null));
            }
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

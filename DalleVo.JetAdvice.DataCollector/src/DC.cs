/*
 * Runs a named worker thread that polls for work: each pass calls PerformJob only when AnyJobs
 * reports work, always calls DeliverJob, then sleeps one second, until Aborted is set. Subclasses
 * override these hooks or Go itself, and Start must be called once to launch the thread.
 */
using System;
using System.Threading;

namespace DalleVo.JetAdvice.DataCollector
{
    public class DC
    {
        public static readonly int DefaultMSekPerPacket = 1;
        private Thread MyThread;
        protected volatile bool Aborted;
        public int MSekPerPacket { get; set; }

        public DC(string Name)
        {
            MyThread = new System.Threading.Thread(new ThreadStart(Go));
            MyThread.Name = Name;
            MSekPerPacket = DefaultMSekPerPacket;
        }
        public void Start() { MyThread.Start(); }

        protected virtual bool AnyJobs() { return false; }
        protected virtual void PerformJob() { }
        protected virtual void DeliverJob() { }

        /// <summary>
        /// Returns false instead of throwing when Thread.Sleep fails, for example when the thread
        /// is interrupted.
        /// </summary>
        protected bool Sleep(int msec)
        {
            try
            {
                Thread.Sleep(msec);
                return true;
            }
            catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Sleeps in one-second steps and checks Aborted before each, so SleepSeconds(3) returns
        /// false within about a second of an abort.
        /// </summary>
        protected bool SleepSeconds(int seconds)
        {
            while (seconds > 0)
            {
                if (Aborted) return false;
                seconds--;
                if (!Sleep(1000)) return false;
            }
            return true;
        }

        protected virtual void Go()
        {
            while (!Aborted)
            {
                if (AnyJobs())
                {
                    PerformJob();
                }
                DeliverJob();
                SleepSeconds(1);
            }
        }
    }
}

/*
 * Collects SNMP traps on its DC worker thread and hands them out in batches. Go replaces the base
 * polling loop: it listens on TrapPort, reads at most one trap per one-second pass and appends
 * each trap to an open TrapReply. It raises TrapReplyEH once the batch is older than
 * TrapReportingInterval.
 */
using System;
using DalleVo.JetAdvice.Common;
using DalleVo.Snmp;

namespace DalleVo.JetAdvice.DataCollector
{
    public class DCTrapper:DC, IDisposable
    {
        public static readonly TimeSpan DefaultTrapReportingInterval = TimeSpan.FromSeconds(10);
        public static readonly int DefaultTrapPort = 162;
        public event TrapReplyEventHandler TrapReplyEH;
        private JaEventLogTrace Trace = new JaEventLogTrace();
        public int TrapPort { get; set; }
        public TimeSpan TrapReportingInterval { get; set; }
        private Session session;

        public DCTrapper()
            : base("DCTrapper.Go")
        {
            TrapReportingInterval = DefaultTrapReportingInterval;
            TrapPort = DefaultTrapPort;
        }
        protected override void Go()
        {
            TrapReply trapReply = null;
            DateTime timeToSend = DateTime.Now;
            // Uses DC's static default of 1 ms per packet, not the MSekPerPacket property.
            // TrapPort is read only here, so it must be set before Start.
            using (session = new Session(DefaultMSekPerPacket, true))
            {
                session.TrapPort = TrapPort;
                session.TrapsEnabled = true;
                while (true)
                {
                    if (Aborted) break;
                    Reply r = session.GetNextTrap();
                    if (r != null)
                    {
                        // The batch clock starts at the batch's first trap. With the 10-second
                        // default, a trap at t=0 is delivered on the first pass after t=10, about
                        // 11 seconds later, together with any traps that came in between.
                        if (trapReply == null)
                        {
                            trapReply = new TrapReply();
                            timeToSend = DateTime.Now;
                        }
                        Trace.Information(TraceID.TrapReceived, r.Trap.AgentAddress.ToString());
                        trapReply.TrapsCollected.AddTrapsCollectedRow(
                            "",
                            r.Trap.EnterPrise.ToString(),
                            r.Trap.AgentAddress.ToString(),
                            (int)r.Trap.GenericTrap,
                            (int)r.Trap.SpecificTrap.Value,
                            (int)r.Trap.TimeStamp.Value,
                            r.Trap.VarBinds.ToString(),
                            DateTime.UtcNow
                            );
                    }

                    if (trapReply != null)
                        if (DateTime.Now - timeToSend > TrapReportingInterval)
                        {
                            if (TrapReplyEH != null) TrapReplyEH(this, trapReply);
                            trapReply = null;
                        }
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }
        /// <summary>
        /// Stopping takes up to a second. A batch still open at that point is never delivered,
        /// because the handler list is cleared.
        /// </summary>
        public void Dispose()
        {
            Aborted = true;
            TrapReplyEH = null;
        }
    }
}

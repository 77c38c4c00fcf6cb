using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using DalleVo.Snmp;
using JetAdvice.Tests.Support;
using WELTERIX.SNMP;
using Xunit;

namespace JetAdvice.Tests.Snmp
{
    public class SnmpAgentFixture : IDisposable
    {
        public static readonly IPAddress Ip = IPAddress.Parse("127.0.0.4");
        /// <summary>
        /// Each record is OID, BER type number and value: 4 octet string, 67 TimeTicks, 2 integer,
        /// 65 Counter32. The counter's 3000000000 lies above the Int32 range. Only the two
        /// writecache records keep what a Set writes, so SetsReachTheAgent can read its values
        /// back, and a Set on sysDescr fails.
        /// </summary>
        public readonly SnmpSim Sim = new SnmpSim(Ip.ToString(),
            "1.3.6.1.2.1.1.1.0|4|Test printer\n" +
            "1.3.6.1.2.1.1.3.0|67|12345\n" +
            "1.3.6.1.2.1.1.4.0|4:writecache|value=nobody\n" +
            "1.3.6.1.2.1.1.7.0|2:writecache|value=72\n" +
            "1.3.6.1.2.1.2.2.1.10.1|65|3000000000\n" +
            "1.3.6.1.2.1.43.11.1.1.9.1.1|2|-3\n");
        public void Dispose() { Sim.Dispose(); }
    }

    public class SessionTests : IClassFixture<SnmpAgentFixture>
    {
        static readonly IPAddress Ip = SnmpAgentFixture.Ip;

        /// <summary>
        /// Polls next every 20 ms until it gives a reply or msec have passed. On timeout it returns
        /// null, so a missing reply shows up as a NullReferenceException where the caller first
        /// uses it.
        /// </summary>
        internal static Reply Wait(Func<Reply> next, int msec = 5000)
        {
            for (var sw = Stopwatch.StartNew(); sw.ElapsedMilliseconds < msec; Thread.Sleep(20))
            {
                Reply r = next();
                if (r != null) return r;
            }
            return null;
        }

        [Fact]
        public void GetGivesTheValueOrTheErrorStatus()
        {
            using (var s = new Session(0, true))
            {
                s.Get(Ip, "public", "1.3.6.1.2.1.1.1.0");
                Reply r = Wait(s.GetNextReply);
                Assert.True(r.Valid());
                Assert.Equal(0, r.error());
                Assert.Equal("public", r.Community);
                Assert.Equal("127.0.0.4", r.Address.ToString());
                Assert.Equal("1.3.6.1.2.1.1.1.0", r.Oid);
                Assert.Equal("Test printer", r.Value);
                Assert.Equal("Test printer", r.RawValue);

                s.Get(Ip, "public", "1.3.6.1.2.1.1.9.0");
                Assert.Equal(2, Wait(s.GetNextReply).error()); // noSuchName

                s.GetFast2(Ip, "1.3.6.1.2.1.1.1.0"); // no community: the cached "public" packet
                Assert.Equal("Test printer", Wait(s.GetNextReply).Value);
            }
        }

        [Fact]
        public void GetNextThroughTheFactorysSessionGivesTheFollowingOid()
        {
            // GetNext answers with the record that follows the given OID, here 1.3.6.1.2.1.1.3.0
            // after ...1.1.0, and its TimeTicks come back as plain digits.
            using (ISessionUDP s = new SessionFactory().CreateUDPSession(0))
            {
                s.GetNext(Ip, "public", "1.3.6.1.2.1.1.1.0");
                Reply r = Wait(s.GetNextReply);
                Assert.Equal("1.3.6.1.2.1.1.3.0", r.Oid);
                Assert.Equal("12345", r.Value);
            }
        }

        [Fact]
        public void GetOfAListGivesOneVarBindEach()
        {
            using (var s = new Session(0, true))
            {
                s.Get(Ip, new List<string> { "1.3.6.1.2.1.1.1.0", "1.3.6.1.2.1.2.2.1.10.1", "1.3.6.1.2.1.43.11.1.1.9.1.1" });
                Reply r = Wait(s.GetNextReply);
                // The reply enumerates its varbinds in request order. The counter above the Int32
                // range and the negative integer check that neither value is wrapped or loses its
                // sign.
                var binds = r.Cast<TagVarBind>().Select(vb => vb.Id + "=" + vb.Value).ToArray();
                Assert.Equal(new[] { "1.3.6.1.2.1.1.1.0=Test printer", "1.3.6.1.2.1.2.2.1.10.1=3000000000",
                    "1.3.6.1.2.1.43.11.1.1.9.1.1=-3" }, binds);
            }
        }

        [Fact]
        public void SetsReachTheAgent()
        {
            using (var s = new Session(0, true))
            {
                // Reads a value back with a fresh Get. It must run only after the Set's own reply
                // has been taken, or it would receive that reply instead.
                Func<string, string> get = oid => { s.Get(Ip, "public", oid); return Wait(s.GetNextReply).Value; };

                s.SetInt(Ip, "public", "1.3.6.1.2.1.1.7.0", 200);
                Reply r = Wait(s.GetNextReply);
                Assert.Equal(0, r.error());
                Assert.Equal("200", get("1.3.6.1.2.1.1.7.0"));

                s.SetStr(Ip, "public", "1.3.6.1.2.1.1.4.0", "Jane");
                Assert.Equal(0, Wait(s.GetNextReply).error());
                Assert.Equal("Jane", get("1.3.6.1.2.1.1.4.0"));

                var binds = new TagVarBinds();
                binds.Add(new TagVarBind(new TagOid("1.3.6.1.2.1.1.7.0"), new TagInteger(-200)));
                s.Set(Ip, "public", binds);
                Assert.Equal(0, Wait(s.GetNextReply).error());
                Assert.Equal("-200", get("1.3.6.1.2.1.1.7.0"));

                // sysDescr.0 has no writecache record, so the agent refuses the Set; the test
                // requires only a nonzero status, not a particular code.
                s.SetStr(Ip, "public", "1.3.6.1.2.1.1.1.0", "read only");
                Assert.NotEqual(0, Wait(s.GetNextReply).error());
            }
        }
    }

    public class TrapTests
    {
        [Fact]
        public void TrapSessionReceivesAV1Trap()
        {
            using (ISessionTrap s = new SessionFactory().CreateTrapSession(1))
            {
                s.TrapPort = 16204;
                s.TrapsEnabled = true;
                Reply r = null;
                // UDP drops a trap sent before the listener is ready, so the trap is sent again
                // until one arrives, up to five times with a one-second wait each.
                for (int k = 0; k < 5 && r == null; k++)
                {
                    // After the address, the v1 arguments are enterprise OID, agent address,
                    // generic trap 6, specific trap 17 and uptime 12345, then two varbinds: a
                    // string (s) and an integer (i).
                    var p = Process.Start(new ProcessStartInfo("snmptrap",
                        "-v1 -c public 127.0.0.1:16204 1.3.6.1.4.1.11.2.3.9.4.2 127.0.0.5 6 17 12345 " +
                        "1.3.6.1.2.1.1.5.0 s printer1 1.3.6.1.2.1.43.11.1.1.9.1.1 i -3") { UseShellExecute = false });
                    p.WaitForExit();
                    r = SessionTests.Wait(s.GetNextTrap, 1000);
                }
                Assert.False(r.Valid());
                Assert.Equal("public", r.Community);
                TagTrap t = r.Trap;
                Assert.Equal("1.3.6.1.4.1.11.2.3.9.4.2", t.EnterPrise.ToString());
                Assert.Equal("127.0.0.5", t.AgentAddress.ToString());
                Assert.Equal(6, (int)t.GenericTrap);
                Assert.Equal(17, (int)t.SpecificTrap.Value);
                Assert.Equal(12345, (int)t.TimeStamp.Value);
                Assert.Equal("1.3.6.1.2.1.1.5.0=printer1; 1.3.6.1.2.1.43.11.1.1.9.1.1=-3", t.VarBinds.ToString());
                s.TrapsEnabled = false;
                Assert.Null(s.GetNextTrap());
            }
        }

        [Fact]
        public void TrapsSwitchOffWhileTrapsArrive()
        {
            var s = new Session(0, true) { TrapPort = 16205 };
            s.TrapsEnabled = true;
            bool stop = false;
            // Sends two-byte packets, 0x30 with a zero length, about once a millisecond so the
            // trap thread stays busy while the switch-off runs. Volatile keeps the stop flag
            // visible across threads.
            var flood = new Thread(() =>
            {
                using (var sender = new System.Net.Sockets.UdpClient())
                    while (!Volatile.Read(ref stop)) { sender.Send(new byte[] { 0x30, 0 }, 2, "127.0.0.1", 16205); Thread.Sleep(1); }
            });
            flood.Start();
            Thread.Sleep(1500);
            // The switch-off runs on a background thread, so a hang shows up as Join timing out
            // after five seconds rather than blocking the test or keeping the process alive.
            var off = new Thread(() => s.TrapsEnabled = false) { IsBackground = true };
            off.Start();
            bool ended = off.Join(5000);
            Volatile.Write(ref stop, true);
            flood.Join();
            Assert.True(ended, "switching traps off waits for the trap thread, which waits for the lock");
            ((IDisposable)s).Dispose();
        }
    }
}

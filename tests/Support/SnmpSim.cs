/*
 * The constructor prepares a fresh data directory and starts snmpsimd on it. It then blocks until
 * the agent answers a hand-built GetRequest, so tests can query it at once. Swap rewrites the data
 * while the agent runs, and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace JetAdvice.Tests.Support
{
    /// <summary>
    /// Runs Debian's snmpsimd on ip:port, serving one .snmprec text ("OID|type|value" lines) under
    /// the given community; Swap replaces the data between scans. Disposing stops the agent.
    /// </summary>
    public sealed class SnmpSim : IDisposable
    {
        readonly Process process;
        readonly string file;

        public SnmpSim(string ip, string snmprec, string community = "public", int port = 161)
        {
            // One directory per ip and port lets several agents run side by side. Old files are
            // deleted so that only this community's file is served.
            string dir = Path.Combine(Path.GetTempPath(), "snmpsim-" + ip + "-" + port);
            Directory.CreateDirectory(dir);
            foreach (string old in Directory.GetFiles(dir)) File.Delete(old);
            file = Path.Combine(dir, community + ".snmprec");
            File.WriteAllText(file, snmprec);
            var psi = new ProcessStartInfo("snmpsimd",
                "--data-dir=" + dir + " --agent-udpv4-endpoint=" + ip + ":" + port +
                " --cache-dir=" + dir + "-cache --process-user=nobody --process-group=nogroup")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            process = Process.Start(psi);
            // Both pipes are drained asynchronously; an unread redirected pipe could fill up and
            // block the agent.
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            WaitUntilAnswering(ip, port, community);
        }

        /// <summary>
        /// Replaces the served data in one rename, so a request never meets a half-written file;
        /// snmpsimd re-indexes a file whose time stamp changed.
        /// </summary>
        public void Swap(string snmprec)
        {
            // The temporary file sits beside the data directory, not inside it, so the agent never
            // serves it. File.Replace also needs it on the same volume, which the shared temp path
            // provides.
            string next = Path.GetDirectoryName(file) + ".next";
            File.WriteAllText(next, snmprec);
            // The stamp is set one second ahead so that the new time differs even when the swap
            // comes within the same second as the last write.
            File.SetLastWriteTime(next, DateTime.Now.AddSeconds(1));
            File.Replace(next, file, null);
        }

        static void WaitUntilAnswering(string ip, int port, string community)
        {
            // a v1 GetRequest for sysDescr.0, sent until any answer comes back
            byte[] c = System.Text.Encoding.ASCII.GetBytes(community);
            byte[] oid = { 0x06, 0x08, 0x2b, 6, 1, 2, 1, 1, 1, 0 };
            // Every length here is a single short-form byte, so the community must keep the
            // message under 128 bytes. The varbind adds 2 for the NULL value (05 00), and the PDU
            // adds 9 for request id, error status and error index.
            byte[] vb = Concat(new byte[] { 0x30, (byte)(oid.Length + 2) }, oid, new byte[] { 5, 0 });
            byte[] vbs = Concat(new byte[] { 0x30, (byte)vb.Length }, vb);
            byte[] pdu = Concat(new byte[] { 0xa0, (byte)(vbs.Length + 9), 2, 1, 1, 2, 1, 0, 2, 1, 0 }, vbs);
            byte[] body = Concat(new byte[] { 2, 1, 0, 4, (byte)c.Length }, c, pdu);
            byte[] msg = Concat(new byte[] { 0x30, (byte)body.Length }, body);
            using (var udp = new UdpClient())
            {
                // A receive timeout or an ICMP refusal raises SocketException. Forty tries of up
                // to 750 ms each give the agent about 30 seconds.
                udp.Client.ReceiveTimeout = 500;
                for (int i = 0; i < 40; i++)
                {
                    try
                    {
                        udp.Send(msg, msg.Length, ip, port);
                        var from = new System.Net.IPEndPoint(0, 0);
                        udp.Receive(ref from);
                        return;
                    }
                    catch (SocketException) { Thread.Sleep(250); }
                }
            }
            throw new InvalidOperationException("snmpsimd does not answer on " + ip + ":" + port);
        }

        static byte[] Concat(params byte[][] parts)
        {
            var ms = new MemoryStream();
            foreach (var p in parts) ms.Write(p, 0, p.Length);
            return ms.ToArray();
        }

        public void Dispose()
        {
            // Kill fails with InvalidOperationException once the process is gone, and that
            // exception is ignored; the data directories are left behind.
            try { if (!process.HasExited) { process.Kill(); process.WaitForExit(5000); } } catch (InvalidOperationException) { }
        }
    }
}

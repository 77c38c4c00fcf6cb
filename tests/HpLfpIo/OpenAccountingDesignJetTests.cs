/*
 * Tests the OpenAccountingDesignJet client against an in-process HTTP listener on the loopback
 * address, which answers each request through a supplied function and keeps a log of what it
 * received. The first test checks which URL each query method fetches. The second scripts a device
 * that keeps sending the sleep page until a wake-up POST and two more polls. The third keeps the
 * device asleep, makes it answer too slowly, or points at a port with no listener, and checks
 * which exception type each case raises. The client's wait properties are shortened so every path
 * ends within seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WELTERIX.JA.HP.LFP.IO;
using Xunit;

namespace JetAdvice.Tests.HpLfpIo
{
    public class OpenAccountingDesignJetTests
    {
        /// <summary>
        /// The tests return this page whenever the client should treat the device as asleep.
        /// </summary>
        const string Sleep = "<html><head><title>Sleep</title></head></html>";

        // A DesignJet stand-in on 127.0.0.1: answers each request with page(method, url, body) and records it.
        sealed class Device : IDisposable
        {
            /// <summary>
            /// Closed in Dispose, which also ends the accept thread.
            /// </summary>
            readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Each entry is the HTTP method, the raw URL and the request body, joined by single
            /// spaces. Entries are added under a lock from pool threads, and tests read the list
            /// only after the client call has returned.
            /// </summary>
            public readonly List<string> Requests = new List<string>();
            public readonly string Ip;

            /// <summary>
            /// Picks a free port, binds the prefix and starts listening before the constructor
            /// returns, so a client built right afterwards can connect at once.
            /// </summary>
            public Device(Func<string, string, string> page)
            {
                Ip = "127.0.0.1:" + FreePort();
                listener.Prefixes.Add("http://" + Ip + "/");
                listener.Start();
                new Thread(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext c;
                        // GetContext throws once Dispose has closed the listener, and the accept
                        // thread then returns.
                        try { c = listener.GetContext(); } catch { return; }
                        // Each request is handled on the thread pool, so the 2 s delay of the
                        // "slow" page does not hold up the accept loop.
                        ThreadPool.QueueUserWorkItem(_ =>
                        {
                            try
                            {
                                string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                                string req = c.Request.HttpMethod + " " + c.Request.RawUrl + " " + body;
                                lock (Requests) Requests.Add(req);
                                // The page function receives the combined request string first and
                                // the raw URL second.
                                byte[] b = Encoding.UTF8.GetBytes(page(req, c.Request.RawUrl));
                                c.Response.OutputStream.Write(b, 0, b.Length);
                                c.Response.Close();
                            }
                            catch { }
                        });
                    }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Binding port 0 lets the system choose a port, which is read back and released. The
            /// port is only known to be free at that moment, and the "closed" case relies on
            /// nothing listening on it.
            /// </summary>
            public static int FreePort()
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                int port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                return port;
            }

            public void Dispose() { listener.Close(); }
        }

        [Fact]
        public void QueriesReturnThePage()
        {
            using (var d = new Device((req, url) => "<xml>" + url + "</xml>"))
            {
                var dj = new OpenAccountingDesignJet(d.Ip);
                // The page echoes the URL, so each assertion shows exactly which path the client
                // requested.
                Assert.Equal("<xml>/hp/device/webAccess/open_status.xml</xml>", dj.OpenStatus());
                Assert.Equal("<xml>/hp/device/webAccess/open_usage.xml</xml>", dj.OpenUsage());
                Assert.Equal("<xml>/hp/device/webAccess/open_accounting.xml</xml>", dj.OpenAccounting());
                // The dates are written month/day/year without leading zeros: 5 March 2014 becomes
                // 3/5/2014.
                Assert.Equal("<xml>/hp/device/webAccess/open_accounting.xml?startDate=3/5/2014&endDate=11/20/2014</xml>",
                    dj.OpenAccounting(new DateTime(2014, 3, 5), new DateTime(2014, 11, 20)));
                Assert.Equal("<xml>/index.htm</xml>", dj.GetPage("/index.htm"));
            }
        }

        [Fact]
        public void SleepingDeviceIsWokenAndPolled()
        {
            bool woken = false;
            int pollsAfterWake = 0;
            using (var d = new Device((req, url) =>
            {
                if (req.StartsWith("POST /wakeup.htm/config")) { woken = true; return "ok"; }
                // The first GET finds woken false and short-circuits without counting. After the
                // POST, polls 1 and 2 still get the sleep page, and poll 3 gets "<xml/>".
                return woken && ++pollsAfterWake > 2 ? "<xml/>" : Sleep;
            }))
            {
                // A 50 ms pause between wake-up polls keeps the test short.
                var dj = new OpenAccountingDesignJet(d.Ip) { WaitBetweenWakeUp = TimeSpan.FromMilliseconds(50) };
                Assert.Equal("<xml/>", dj.OpenUsage());
                // Exactly one wake-up request is sent, with the form body WakeUp=Wake+Up.
                Assert.Single(d.Requests, "POST /wakeup.htm/config WakeUp=Wake+Up");
                // One first GET, one POST and three polls give 5 requests.
                Assert.Equal(5, d.Requests.Count);
            }
        }

        [Theory]
        [InlineData("asleep", typeof(OpenAccountingDesignJet.WakeUpTimeOutException))]
        [InlineData("slow", typeof(OpenAccountingDesignJet.TimeOutException))]
        [InlineData("closed", typeof(OpenAccountingDesignJet.ConnectionException))]
        public void FailingDeviceThrows(string kind, Type expected)
        {
            // Every answer is the sleep page, so the device never wakes. "slow" also holds each
            // answer for 2 s.
            using (var d = new Device((req, url) =>
            {
                if (kind == "slow") Thread.Sleep(2000);
                return Sleep;
            }))
            {
                // "closed" targets a fresh free port where nothing listens.
                string ip = kind == "closed" ? "127.0.0.1:" + Device.FreePort() : d.Ip;
                // A 0.5 s URL wait is shorter than the 2 s delay, so only "slow" times out on the
                // URL. In the other cases the 10 s URL wait leaves the 300 ms wake-up wait to run
                // out first.
                var dj = new OpenAccountingDesignJet(ip)
                {
                    WaitOnUrl = TimeSpan.FromSeconds(kind == "slow" ? 0.5 : 10),
                    WaitOnWakeUp = TimeSpan.FromMilliseconds(300),
                    WaitBetweenWakeUp = TimeSpan.FromMilliseconds(50),
                };
                // IsType needs the exact exception type, not a subclass.
                Assert.IsType(expected, Record.Exception(() => dj.OpenStatus()));
            }
        }
    }
}

using System;
using System.Linq;
using System.Threading;

namespace JetAdvice.Tests.DataCollector
{
    static class Poll
    {
        /// <summary>Waits until the condition holds (true) or the seconds have passed (false).</summary>
        public static bool Until(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(100);
            }
            return true;
        }
    }

    static class PrinterData
    {
        /// <summary>A printer agent's system group and a few discover OIDs, plus the given lines (snmprec, sorted).</summary>
        public static string Snmprec(string name, params string[] more)
        {
            var lines = new[] {
                "1.3.6.1.2.1.1.1.0|4|HP LaserJet " + name,
                "1.3.6.1.2.1.1.2.0|6|1.3.6.1.4.1.11.2.3.9.1",
                "1.3.6.1.2.1.1.3.0|67|4242",
                "1.3.6.1.2.1.1.5.0|4|" + name,
                "1.3.6.1.2.1.25.3.2.1.3.1|4|HP LaserJet M605 " + name,
            }.Concat(more);
            return string.Join("\n", lines) + "\n";
        }
    }
}

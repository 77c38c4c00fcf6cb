using System;
using System.Threading;
using WELTERIX.JA.Logger;

namespace JetAdvice.Tests.Support
{
    /// <summary>
    /// A disposed DCTrapper, DCWatcher or DCDiscover (also a runner's) leaves its loop and closes
    /// its session within about two seconds, and the logger's writer thread runs until Close. Mono
    /// can crash when the runner unloads the test domain and aborts such a thread while it is
    /// ending, so the unload first gives them that time.
    /// </summary>
    public static class EndOfRun
    {
        static EndOfRun()
        {
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                Thread.Sleep(3000);
                FileLoggerWriter.Close();
            };
        }

        /// <summary>Called by the tests that start collector threads.</summary>
        public static void WaitForCollectors() { }
    }
}

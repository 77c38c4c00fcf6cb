/*
 * Checks that JetAdviceException and JaEventLogTrace write to the Windows event log named by
 * JaEventLogTrace.LogName with the expected event IDs, entry types and message texts, and checks
 * the exception's own properties.
 */
using System;
using System.Diagnostics;
using System.Linq;
using DalleVo.JetAdvice.Common;
using Xunit;

namespace JetAdvice.Tests.Common
{
    public class ProtocolTests
    {
        // other tests write to the same log at the same time: find the entry by its text too
        static EventLogEntry LastEntry(int eventId, DateTime since, string message)
        {
            // Event log times have whole-second resolution, so the lower bound is one second
            // before the start. The last match is the newest one.
            return new EventLog(JaEventLogTrace.LogName).Entries.Cast<EventLogEntry>()
                .LastOrDefault(e => e.InstanceId == eventId && e.Message == message && e.TimeGenerated >= since.AddSeconds(-1));
        }

        [Fact]
        public void JetAdviceExceptionCarriesCodeAndWritesItsEvent()
        {
            DateTime start = DateTime.Now;
            var inner = new InvalidOperationException("x");
            var e = new JetAdviceException(JetAdviceErrorCodes.ProxyException, inner);
            Assert.Equal(JetAdviceErrorCodes.ProxyException, e.Error);
            Assert.Same(inner, e.InnerException);
            Assert.Null(e.Detail);
            // Message carries the code name in double angle brackets. Detail stays null unless a
            // detail text is given, as the next line shows.
            Assert.Equal("JetAdviceException <<ProxyException>>", e.Message);
            Assert.Equal("Server down", new JetAdviceException(JetAdviceErrorCodes.ServerError, "Server down").Detail);

            EventLogEntry entry = LastEntry(57, start, "Err_ProxyException");
            Assert.NotNull(entry);
            Assert.Equal(EventLogEntryType.Error, entry.EntryType);
        }

        [Fact]
        public void TraceInformationWritesNameAndArguments()
        {
            DateTime start = DateTime.Now;
            new JaEventLogTrace().Information(TraceID.AlertWatch_ReportAlert, "127.0.0.9", "Toner low");
            // The message is the trace ID name, a colon, then the arguments joined by a comma and
            // a space.
            EventLogEntry entry = LastEntry(34, start, "AlertWatch_ReportAlert: 127.0.0.9, Toner low");
            Assert.NotNull(entry);
            Assert.Equal(EventLogEntryType.Information, entry.EntryType);
        }
    }
}

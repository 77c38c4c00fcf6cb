using System;
using System.Diagnostics;

namespace DalleVo.JetAdvice.Common
{
    /// <summary>
    /// Writes trace events to the event log LogName under SourceName (created when missing): the
    /// TraceID's number is the event id, its name and the arguments the text.
    /// </summary>
    public class JaEventLogTrace
    {
        public const string LogName = "JetAdvice";
        public const string SourceName = "JetAdvice DataCollector";

        public void Information(TraceID id, params object[] args)
        {
            Write(EventLogEntryType.Information, id, args);
        }

        public void Error(TraceID id, params object[] args)
        {
            Write(EventLogEntryType.Error, id, args);
        }

        private static void Write(EventLogEntryType type, TraceID id, object[] args)
        {
            string text = id.ToString();
            if (args != null && args.Length > 0)
                text += ": " + string.Join(", ", args);
            try
            {
                if (!EventLog.SourceExists(SourceName))
                    EventLog.CreateEventSource(SourceName, LogName);
                EventLog.WriteEntry(SourceName, text, type, (int)id);
            }
            catch (Exception e)
            {
                // A trace must not stop the program (e.g. no right to create the source).
                Console.WriteLine("Event log: " + e.Message + " (" + text + ")");
            }
        }
    }
}

/*
 * Exception carrying a JetAdviceErrorCodes value and optional detail text. Its message embeds the
 * code's name. Every constructor stores the code and then passes it, cast to TraceID, to
 * JaEventLogTrace.Error.
 */
using System;

namespace DalleVo.JetAdvice.Common
{
    public class JetAdviceException : Exception
    {
        public JetAdviceErrorCodes Error { get; private set; }
        public string Detail { get; private set; }

        public JetAdviceException(JetAdviceErrorCodes Error) : base("JetAdviceException <<" + Error + ">>")
        {
            this.Error = Error;

            // Logging runs inside the constructor, so an exception that is created but never
            // thrown is still recorded.
            SaveEvent((TraceID)this.Error);
        }
        public JetAdviceException(JetAdviceErrorCodes Error, string Detail) : base("JetAdviceException <<" + Error + ">>")
        {
            this.Error = Error;
            this.Detail = Detail;

            SaveEvent((TraceID)this.Error);
        }
        /// <summary>
        /// Detail stays null with this overload.
        /// </summary>
        public JetAdviceException(JetAdviceErrorCodes Error, Exception innerException) : base("JetAdviceException <<" + Error + ">>", innerException)
        {
            this.Error = Error;

            SaveEvent((TraceID)this.Error);
        }

        private void SaveEvent(TraceID id)
        {
            JaEventLogTrace eventLog = new JaEventLogTrace();
            // No format arguments are passed; only the id is supplied.
            eventLog.Error(id, new object[0]);
        }
    }
}

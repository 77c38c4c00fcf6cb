/*
 * Fans each ILogger call out to any number of loggers added at run time, in the order they were
 * added.
 */
using System;
using System.Collections.Generic;

namespace WELTERIX.JA.Logger
{
    public class LoggerSet : ILogger
    {
        List<ILogger> loggers = new List<ILogger>();

        /// <summary>
        /// Duplicates are kept, so a logger added twice logs each message twice; with none added,
        /// every call does nothing.
        /// </summary>
        public void Add(ILogger logger)
        {
            this.loggers.Add(logger);
        }

        public void Log(string Message)
        {
            // A throwing logger stops delivery to the ones after it.
            loggers.ForEach(p => p.Log(Message));
        }

        public void Log(string Message, Exception e)
        {
            loggers.ForEach(p => p.Log(Message,e));
        }

        public void LogError(string Message)
        {
            loggers.ForEach(p => p.LogError(Message));
        }

        public void LogError(string Message, Exception e)
        {
            loggers.ForEach(p => p.LogError(Message, e) );
        }

        public void LogInformation(string Message)
        {
            loggers.ForEach(p => p.LogInformation(Message));
        }

        public void LogInformation(string Message, Exception e)
        {
            loggers.ForEach(p => p.LogInformation(Message,e));
        }
    }
}

/*
 * Discards every ILogger call, serving where a logger is required but no output is wanted.
 */
using System;

namespace WELTERIX.JA.Logger
{
    public class NoLogger : ILogger
    {
        /// <summary>
        /// Only this overload is virtual, so a subclass can intercept plain Log calls but not the
        /// others.
        /// </summary>
        public virtual void Log(string Message)
        {
        }

        public void Log(string Message, Exception e)
        {
        }

        public void LogError(string Message)
        {
        }

        public void LogError(string Message, Exception e)
        {
        }

        public void LogInformation(string Message)
        {
        }

        public void LogInformation(string Message, Exception e)
        {
        }
    }
}

/*
 * Reduces every ILogger call to the one virtual Log(string), so subclasses override only that;
 * error and information calls are not told apart.
 */
using System;

namespace WELTERIX.JA.Logger
{
    public class StdLogger : ILogger
    {
        public virtual void Log(string Message)
        {
        }

        public void Log(string Message, Exception e)
        {
            // Appends the exception's ToString text after a newline, then takes the same
            // single-string path.
            Log(Message + "\n" +  e.ToString() );
        }

        public void LogError(string Message)
        {
            Log(Message);
        }

        public void LogError(string Message, Exception e)
        {
            Log(Message, e);
        }

        public void LogInformation(string Message)
        {
            Log(Message);
        }

        public void LogInformation(string Message, Exception e)
        {
            Log(Message, e);
        }
    }
}

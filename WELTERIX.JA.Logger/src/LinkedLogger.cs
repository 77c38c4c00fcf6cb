/*
 * Forwards every ILogger call to exactly two loggers, first to second, passing the same arguments
 * to each.
 */
using System;
using System.Collections.Generic;

namespace WELTERIX.JA.Logger
{
    public class LinkedLogger : ILogger
    {
        List<ILogger> linkedList = new List<ILogger>();

        /// <summary>
        /// Stores both loggers as given; passing the same logger twice makes it receive every
        /// message twice.
        /// </summary>
        public LinkedLogger(ILogger logger1, ILogger logger2)
        {
            linkedList.Add(logger1);
            linkedList.Add(logger2);
        }

        public void Log(string Message)
        {
            // An exception from the first logger stops the call before the second one runs.
            linkedList.ForEach(p => p.Log(Message));
        }

        public void Log(string Message, Exception e)
        {
            linkedList.ForEach(p => p.Log(Message,e));
        }

        public void LogError(string Message)
        {
            linkedList.ForEach(p => p.LogError(Message));
        }

        public void LogError(string Message, Exception e)
        {
            linkedList.ForEach(p => p.LogError(Message, e));
        }

        public void LogInformation(string Message)
        {
            linkedList.ForEach(p => p.LogInformation(Message));
        }

        public void LogInformation(string Message, Exception e)
        {
            linkedList.ForEach(p => p.LogInformation(Message,e));
        }
    }
}

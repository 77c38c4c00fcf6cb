/*
 * Wraps any ILogger as an ILogger<T> so code can ask for a logger by type; every call passes
 * unchanged to the wrapped logger.
 */
using System;

namespace WELTERIX.JA.Logger
{
    public class TypeLogger<T> : ILogger<T>
    {
        private ILogger logger;

        /// <summary>
        /// The wrapped logger is kept as given; T plays no part in what is logged.
        /// </summary>
        public TypeLogger(ILogger logger)
        {
            this.logger = logger;
        }

        public void Log(string Message)
        {
            this.logger.Log(Message);
        }

        public void Log(string Message, Exception e)
        {
            this.logger.Log(Message,e);
        }

        public void LogError(string Message)
        {
            this.logger.LogError(Message);
        }

        public void LogError(string Message, Exception e)
        {
            this.logger.LogError(Message, e);
        }

        public void LogInformation(string Message)
        {
            this.logger.LogInformation(Message);
        }

        public void LogInformation(string Message, Exception e)
        {
            this.logger.LogInformation(Message,e);
        }
    }
}

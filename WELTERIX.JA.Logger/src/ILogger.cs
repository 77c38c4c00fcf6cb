using System;

namespace WELTERIX.JA.Logger
{
    /// <summary>
    /// Implementations here treat error and information the same; none records a level.
    /// </summary>
    public interface ILogger
    {
        void Log(string Message);
        void Log(string Message, Exception e);

        void LogError(string Message);
        void LogError(string Message, Exception e);


        void LogInformation(string Message);
        void LogInformation(string Message, Exception e);
    }

    /// <summary>
    /// A logger tagged with the type it logs for; it adds nothing to ILogger.
    /// </summary>
    public interface ILogger<T> : ILogger
    {
    }
}

/*
 * Prepends a fixed prefix and hands the text to the wrapped logger's Log(string), which every
 * StdLogger overload also reaches.
 */
namespace WELTERIX.JA.Logger
{
    public class PrefixLogger : StdLogger
    {
        private ILogger Logger;
        private string LogPrefix;

        public PrefixLogger(ILogger logger, string prefix)
        {
            this.Logger = logger;
            this.LogPrefix = prefix;
        }

        public override void Log(string message)
        {
            Logger.Log(LogPrefix + message);
        }
    }
}

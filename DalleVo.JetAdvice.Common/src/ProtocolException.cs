/*
 * Protocol-level exception that tags a fixed message with an Errors value, optionally wrapping an
 * inner exception.
 */
using System;

namespace DalleVo.JetAdvice.Common
{
    public class ProtocolException : ApplicationException
    {
        public Errors Error { get; private set; }

        /// <summary>
        /// Generic is the only member.
        /// </summary>
        public enum Errors
        {
            Generic,
        }

        /// <summary>
        /// The message never varies, so callers must read Error to tell cases apart.
        /// </summary>
        public ProtocolException(Errors err) : base("ProtocolException")
        {
            Error = err;
        }

        public ProtocolException(Errors err, Exception inner) : base("ProtocolException", inner)
        {
            Error = err;
        }
    }
}

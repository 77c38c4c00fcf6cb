/*
 * Sends each message that StdLogger funnels here to standard output, one line each.
 */
using System;

namespace WELTERIX.JA.Logger
{
    public class ConsoleLogger : StdLogger
    {
        public override void Log(string Message)
        {
            Console.WriteLine(Message);
        }
    }
}

/*
 * Tests the logging classes. A FileLogger writes time-stamped lines into a file whose subfolder
 * depends on the entry kind. LogFactory hands out one shared logger per name and factory method.
 * The composite loggers forward every call, and the prefix logger rewrites them. A Recorder turns
 * each ILogger call into text, so forwarding can be compared with an expected list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using WELTERIX.JA.Logger;
using Xunit;

namespace JetAdvice.Tests.Logger
{
    public class LoggerTests
    {
        /// <summary>
        /// Records the method name, the message and the exception's Message for every call.
        /// </summary>
        sealed class Recorder : ILogger
        {
            public readonly List<string> Calls = new List<string>();
            public void Log(string m) { Calls.Add("Log " + m); }
            public void Log(string m, Exception e) { Calls.Add("Log " + m + " " + e.Message); }
            public void LogError(string m) { Calls.Add("LogError " + m); }
            public void LogError(string m, Exception e) { Calls.Add("LogError " + m + " " + e.Message); }
            public void LogInformation(string m) { Calls.Add("LogInformation " + m); }
            public void LogInformation(string m, Exception e) { Calls.Add("LogInformation " + m + " " + e.Message); }
        }

        /// <summary>
        /// Makes one call to each of the six ILogger methods in a fixed order. The expected lists
        /// in the tests depend on that order.
        /// </summary>
        static void CallAll(ILogger l, Exception e)
        {
            l.Log("a"); l.Log("b", e); l.LogError("c"); l.LogError("d", e); l.LogInformation("f"); l.LogInformation("g", e);
        }

        /// <summary>
        /// The folder the test expects LogFilePath to point to, and where it searches for the
        /// written files.
        /// </summary>
        static readonly string Folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
            + "/JetAdvice.Tests/Logs";

        /// <summary>
        /// Each row gives an entry kind, the regex of the dated subfolder, and the time stamp that
        /// starts each line. The coarser the kind, the less of the date goes into the folder and
        /// the more into the stamp. Ever has no subfolder and a full date-time stamp.
        /// </summary>
        [Theory]
        [InlineData(FileLoggerEntryKind.Day, @"\d{4}_\d\d_\d\d/", @"\d\d:\d\d:\d\d")]
        [InlineData(FileLoggerEntryKind.Month, @"\d{4}_\d\d/", @"\d\d \d\d:\d\d:\d\d")]
        [InlineData(FileLoggerEntryKind.Year, @"\d{4}/", @"\d\d-\d\d \d\d:\d\d:\d\d")]
        [InlineData(FileLoggerEntryKind.Ever, "", @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d")]
        public void FileLoggerWritesDatedFileUnderLogFilePath(FileLoggerEntryKind kind, string folder, string stamp)
        {
            int pid = System.Diagnostics.Process.GetCurrentProcess().Id;
            // The expected file name drops the '/', ':' and '-' of the logger name and ends in
            // "u.txt". The process id keeps concurrent test runs apart.
            string name = "__Unit/Test:" + kind + "-" + pid + "_";
            string file = "__UnitTest" + kind + pid + "_u.txt";
            var logger = new FileLogger(name, kind);
            Assert.Equal(Folder + "/", logger.LogFilePath);
            logger.LogError("one");
            logger.LogInformation("two", new Exception("boom"));
            FileLoggerWriter.Flush();
            // An error line ends with \r\n. For an entry with an exception, the exception text
            // follows the message after a bare \n, and the entry then ends with \r\n.
            string lines = "^" + stamp + " one\r\n" + stamp + " two\nSystem.Exception: boom\r\n$", text = null;
            string[] found = new string[0];
            try
            {
                // Polls up to 50 times at 100 ms (about 5 s) until exactly one file is found and
                // its text matches, because the file can appear after Flush returns.
                for (int i = 0; i < 50 && !(found.Length == 1 && Regex.IsMatch(text, lines)); i++, Thread.Sleep(100))
                {
                    if (Directory.Exists(Folder)) found = Directory.GetFiles(Folder, file, SearchOption.AllDirectories);
                    text = found.Length == 1 ? File.ReadAllText(found[0]) : null;
                }
                Assert.Single(found);
                // The path is the folder, one or more slashes, the dated subfolder for the kind,
                // then the file name.
                Assert.Matches("^" + Regex.Escape(Folder) + "/+" + folder + Regex.Escape(file) + "$", found[0]);
                Assert.Matches(lines, text);
            }
            finally
            {
                // Deletes each found file, then removes its parent folders upward while the path
                // still names the test folder. Directory.Delete throws IOException on a folder
                // that is not empty, which stops the climb.
                foreach (string f in found)
                {
                    File.Delete(f);
                    for (var dir = Path.GetDirectoryName(f); dir.Contains("JetAdvice.Tests"); dir = Path.GetDirectoryName(dir))
                        try { Directory.Delete(dir); } catch (IOException) { break; }
                }
            }
        }

        [Fact]
        public void LogFactorySharesOneLoggerPerName()
        {
            // Repeated reads give the same instance, and that instance is a FileLogger.
            Assert.Same(LogFactory.TraceLogger, LogFactory.TraceLogger);
            Assert.IsType<FileLogger>(LogFactory.TraceLogger);
            // The same name gives the same instance. A different name, or a different factory
            // method with the same name, gives a different instance.
            Assert.Same(LogFactory.ReportingLoggerForDB("db1"), LogFactory.ReportingLoggerForDB("db1"));
            Assert.NotSame(LogFactory.ReportingLoggerForDB("db1"), LogFactory.ReportingLoggerForDB("db2"));
            Assert.Same(LogFactory.ClientDataLogger("db1"), LogFactory.ClientDataLogger("db1"));
            Assert.NotSame(LogFactory.ReportingLoggerForDB("db1"), LogFactory.ClientDataLogger("db1"));
        }

        [Fact]
        public void LinkedLoggerLoggerSetAndTypeLoggerPassEveryCallOn()
        {
            var e = new Exception("x");
            var expected = new[] { "Log a", "Log b x", "LogError c", "LogError d x", "LogInformation f", "LogInformation g x" };
            Recorder r1 = new Recorder(), r2 = new Recorder(), r3 = new Recorder(), r4 = new Recorder(), r5 = new Recorder();
            // LinkedLogger feeds both of its loggers. The set holds a NoLogger between r3 and r4,
            // and the test expects it not to keep calls from reaching r4.
            CallAll(new LinkedLogger(r1, r2), e);
            var set = new LoggerSet();
            set.Add(r3);
            set.Add(new NoLogger());
            set.Add(r4);
            CallAll(set, e);
            CallAll(new TypeLogger<LoggerTests>(r5), e);
            foreach (var r in new[] { r1, r2, r3, r4, r5 }) Assert.Equal(expected, r.Calls);
        }

        [Fact]
        public void PrefixLoggerPrefixesAndAddsExceptionText()
        {
            var r = new Recorder();
            var e = new Exception("x");
            CallAll(LogFactory.PrefixLogger(r, "[P] "), e);
            // The expected suffix is a newline and the exception's ToString().
            string ex = "\n" + e;
            // Every level arrives at plain Log with the prefix added. The exception is appended to
            // the message text instead of being passed on.
            Assert.Equal(new[] { "Log [P] a", "Log [P] b" + ex, "Log [P] c", "Log [P] d" + ex, "Log [P] f", "Log [P] g" + ex }, r.Calls);
        }
    }
}

/*
 * Collects log entries from any thread into a shared list, and one background thread, started by
 * the static constructor, drains that list into text files about once a minute. Each save swaps
 * the list out under the lock, groups the batch by target file, creates that file's folder and
 * appends all of its lines in one UTF-8 write. The entry kind decides both the subfolder (per day,
 * month, year, or none) and how much of the timestamp each line repeats. Close stops the thread
 * and saves whatever is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace WELTERIX.JA.Logger
{
    /// <summary>
    /// Chooses the folder granularity and, to match it, the timestamp prefix written on each line.
    /// </summary>
    public enum FileLoggerEntryKind
    {
        Day,
        Month,
        Year,
        Ever,
    }

    public class FileLoggerWriter
    {
        /// <summary>
        /// One queued message with everything needed to place and format it; Path is a folder given
        /// with or without a trailing backslash.
        /// </summary>
        class Entry
        {
            public string Path { get; set; }
            public string FileName { get; set; }
            public DateTime Dt { get; set; }
            public string Message { get; set; }
            public FileLoggerEntryKind Kind { get; set; }

            /// <summary>
            /// Must compute the same folder as FinalFileName, or the append would target a folder
            /// that was never created. The year is padded to four digits and the month and day to
            /// two, so Month kind with month 3 gives a "_03" suffix.
            /// </summary>
            public void PrepareDirectory()
            {
                var path = Path;
                if (path.EndsWith("\\")) path = path.Substring(0, path.Length - 1);
                if(!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                switch(Kind)
                {
                    case FileLoggerEntryKind.Day: path = path + string.Format("\\{0:D4}_{1:D2}_{2:D2}", Dt.Year, Dt.Month, Dt.Day) ; break;
                    case FileLoggerEntryKind.Month: path = path + string.Format("\\{0:D4}_{1:D2}", Dt.Year, Dt.Month); break;
                    case FileLoggerEntryKind.Year: path = path + string.Format("\\{0:D4}", Dt.Year); break;
                    case FileLoggerEntryKind.Ever: break;
                }

                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
            }


            /// <summary>
            /// Appends FileName plus "_u.txt" to the same kind-dependent folder; the final null is
            /// reached only for a value outside the four named kinds.
            /// </summary>
            public string FinalFileName { get
                {
                    var path = Path;
                    if (path.EndsWith("\\")) path = path.Substring(0, path.Length - 1);

                    switch (Kind)
                    {
                        case FileLoggerEntryKind.Day:
                            path = path + string.Format("\\{0:D4}_{1:D2}_{2:D2}", Dt.Year, Dt.Month, Dt.Day);
                            path = path + "\\" + FileName + "_u.txt";
                            return path;
                        case FileLoggerEntryKind.Month:
                            path = path + string.Format("\\{0:D4}_{1:D2}", Dt.Year, Dt.Month);
                            path = path + "\\" + FileName + "_u.txt";
                            return path;
                        case FileLoggerEntryKind.Year:
                            path = path + string.Format("\\{0:D4}", Dt.Year);
                            path = path + "\\" + FileName + "_u.txt";
                            return path;
                        case FileLoggerEntryKind.Ever:
                            path = path + "\\" + FileName + "_u.txt";
                            return path;
                    }

                    return null; }
            }

            /// <summary>
            /// Repeats only the date parts that the folder does not already carry and ends in CRLF;
            /// for Month kind at day 5, 09:07:03 the line reads "05 09:07:03 msg".
            /// </summary>
            public string LogLine
            {
                get {
                    var sb = new StringBuilder();
                    switch (Kind)
                    {
                        case FileLoggerEntryKind.Day:
                            sb.Append(Dt.Hour.ToString("00")).Append(":").Append(Dt.Minute.ToString("00")).Append(":").Append(Dt.Second.ToString("00")).Append(" ").Append(Message).Append("\r\n");
                            break;
                        case FileLoggerEntryKind.Month:
                            sb.Append(Dt.Day.ToString("00")).Append(" ").Append(Dt.Hour.ToString("00")).Append(":").Append(Dt.Minute.ToString("00")).Append(":").Append(Dt.Second.ToString("00")).Append(" ").Append(Message).Append("\r\n");
                            break;
                        case FileLoggerEntryKind.Year:
                            sb.Append(Dt.Month.ToString("00")).Append("-").Append(Dt.Day.ToString("00")).Append(" ").Append(Dt.Hour.ToString("00")).Append(":").Append(Dt.Minute.ToString("00")).Append(":").Append(Dt.Second.ToString("00")).Append(" ").Append(Message).Append("\r\n");
                            break;
                        case FileLoggerEntryKind.Ever:
                            sb.Append(Dt.Year.ToString("0000")).Append("-").Append(Dt.Month.ToString("00")).Append("-").Append(Dt.Day.ToString("00")).Append(" ").Append(Dt.Hour.ToString("00")).Append(":").Append(Dt.Minute.ToString("00")).Append(":").Append(Dt.Second.ToString("00")).Append(" ").Append(Message).Append("\r\n");
                            break;
                    }

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Guards Added, which SaveEntries replaces, so every read or write of that field must hold
        /// this lock.
        /// </summary>
        static object sync = new object();

        static List<Entry> Added = new List<Entry>();

        static Thread writerThread;
        /// <summary>
        /// volatile, so the writer loop sees Close's request without taking a lock.
        /// </summary>
        static volatile bool StopRequest = false;

        public static void Write(string path, string FileName, DateTime dt, string msg, FileLoggerEntryKind kind = FileLoggerEntryKind.Day)
        {
            // A null path returns before locking, so such messages are discarded.
            if (path == null) return;
            lock (sync)
            {
                if (path == null) throw new ArgumentNullException("path");

                Added.Add(new Entry
                {
                    Path = path,
                    FileName = FileName,
                    Dt = dt,
                    Message = msg,
                    Kind = kind,
                });
            }
        }

        /// <summary>
        /// Swaps in a fresh list under the lock so writers are blocked only briefly; file work then
        /// runs outside that lock on the taken batch, one save at a time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void SaveEntries()
        {
            var current = new List<Entry>();
            lock(sync)
            {
                // After the swap, Write adds to the new list, so this batch belongs only to this
                // call.
                current = Added;
                Added = new List<Entry>();
            }

            // Exceptions never escape, so the background loop survives a bad batch.
            try
            {
                // GroupBy keeps first-seen order of keys and entries, so each file's lines stay in
                // the order Write queued them.
                foreach (var group in current.GroupBy((p) => p.FinalFileName))
                {
                    // Any member can stand for the group, since all of them share the same final
                    // file name.
                    var evt = group.First();

                    var sb = new StringBuilder();
                    foreach( var line in group)
                    {
                        sb.Append(line.LogLine);
                    }

                    // A failed folder or append is swallowed and that file's batch is lost; the
                    // other groups still get written.
                    try
                    {
                        evt.PrepareDirectory();
                        System.IO.File.AppendAllText(evt.FinalFileName, sb.ToString(), Encoding.UTF8);
                    }
                    catch(Exception)
                    {
                    }             
                }
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Saves, then waits up to sixty one-second sleeps and checks StopRequest after each, so a
        /// stop is seen within about a second; on stop it saves once more and the loop ends.
        /// </summary>
        private static void Run()
        {
            while(!StopRequest)
            {
                SaveEntries();

                for (int i = 0; i < 60; i++)
                {
                    if (StopRequest) break;
                    Thread.Sleep(TimeSpan.FromSeconds(1.0));
                }
                if(StopRequest)
                {
                    SaveEntries();
                }
            }
        }

        /// <summary>
        /// Runs on first use of the class. As a background thread the writer does not keep the
        /// process alive, so entries still queued at exit are lost unless Close or Flush runs.
        /// </summary>
        static FileLoggerWriter()
        {
            writerThread = new Thread(Run);
            writerThread.IsBackground = true;
            writerThread.Start();
        }

        /// <summary>
        /// Saves on the calling thread; a background save in progress is finished first.
        /// </summary>
        public static void Flush()
        {
            SaveEntries();
        }
        public static void Close()
        {
            // Join waits for the loop's final save, and the save after it catches anything queued
            // since then. Entries written after Close stay queued until Flush is called, because
            // the thread has ended.
            StopRequest = true;
            writerThread.Join();
            SaveEntries();
        }
    }
}

/*
 * Cleans a requested log name down to file-name-safe characters and hands each message, stamped
 * with the current UTC time, to FileLoggerWriter's queue rather than writing it here. The folder
 * comes from the constructor or, lazily, from the LogFilePath app setting with the
 * [CommonApplicationData] token expanded. The entry kind picks a per-day, per-month, per-year or
 * single-file layout.
 */
using System;
using System.Configuration;
using System.IO;

namespace WELTERIX.JA.Logger
{
    public class FileLogger : StdLogger
    {
        private string _LogFileName;
        /// <summary>
        /// Keeps only letters, digits, spaces and underscores, then drops one trailing underscore
        /// if more than one character remains; for example "my-log_" becomes "mylog", "a__" becomes
        /// "a_", and "_" stays as it is.
        /// </summary>
        public string LogFileName { private get => _LogFileName;
            set
            {
                _LogFileName = value;
                var newName = "";
                for (int index = 0; index < _LogFileName.Length ; index++ ) 
                {
                    var ch = _LogFileName[index];
                    if (Char.IsLetterOrDigit(ch)) newName += ch.ToString();
                    else if (ch == ' ') newName += ch.ToString();
                    else if (ch == '_') newName += ch.ToString();
                }

                if (newName.Length > 1 && newName[newName.Length - 1] == '_')
                {
                    newName = newName.Substring(0, newName.Length - 1);
                }
                _LogFileName = newName;
            }
        }

        private static string CommonApplicationDataFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
        }

        /// <summary>
        /// Returns null when the app setting is absent; otherwise the token is replaced by the
        /// machine-wide application data folder.
        /// </summary>
        private static string GetPath(string name)
        {
            var path = ConfigurationManager.AppSettings[name];
            if (path != null)
            {
                path = path.Replace("[CommonApplicationData]", CommonApplicationDataFolder);
            }
            return path;
        }

        private static string GetLogFilePath()
        {
            return GetPath("LogFilePath");
        }


        private string _LogFilePath;
        /// <summary>
        /// Reads config only while the stored path is null or empty, so a missing setting is
        /// retried on each use; the setter adds a trailing separator to any non-null value.
        /// </summary>
        public string LogFilePath { get
            {
                if (string.IsNullOrEmpty(_LogFilePath))
                {
                    LogFilePath = GetLogFilePath();
                }
                return _LogFilePath;
            }
            private set {
                if (value != null)
                {
                    if (!value.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        value = value + Path.DirectorySeparatorChar.ToString();
                    }
                }
                _LogFilePath = value;
            }
        }

        private FileLoggerEntryKind kind;

        public override void Log(string Message)
        {
            if (LogFileName != null)
            {
                // A null path makes Write return without queuing, so the message is dropped.
                FileLoggerWriter.Write(LogFilePath, LogFileName, System.DateTime.UtcNow, Message, kind);
            }
        }

        private void Flush(object o)
        {
        }

        public FileLogger(string name, FileLoggerEntryKind kind=FileLoggerEntryKind.Day)
        {
            LogFileName = name;
            this.kind = kind;
        }


        /// <summary>
        /// kind keeps its default value, Day.
        /// </summary>
        public FileLogger(string path, string name)
        {
            LogFilePath = path;
            LogFileName = name;
        }
    }
}

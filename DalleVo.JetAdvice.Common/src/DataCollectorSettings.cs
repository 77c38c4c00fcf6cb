using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DalleVo.JetAdvice.Common;

namespace WELTERIX.JA.DataCollector.Config
{
    /// <summary>
    /// The collector's settings (the SettingsVar keys) in a plain text file, one "key=value" a
    /// line. The file is read on every get and rewritten on every set, so instances on the same
    /// file see each other's changes. A get returns the caller's default when the file or the key
    /// is missing or the value does not parse.
    /// </summary>
    public class DataCollectorSettings : IDataCollectorSettings
    {
        public const string DefaultFileName = "DataCollector.settings";
        private static readonly object fileLock = new object();

        private readonly string FilePath;

        public DataCollectorSettings(string filePath)
        {
            FilePath = filePath;
        }

        public string GetValue(string key, string def)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : def;
        }

        public int GetValue(string key, int def)
        {
            int result;
            return int.TryParse(GetValue(key, (string)null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : def;
        }

        public bool GetValue(string key, bool def)
        {
            bool result;
            return bool.TryParse(GetValue(key, (string)null), out result) ? result : def;
        }

        public void setValue(string key, string value)
        {
            lock (fileLock)
            {
                Dictionary<string, string> values = Read();
                values[key] = value;
                Write(values);
            }
        }

        public void setValue(string key, int value)
        {
            setValue(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void setValue(string key, bool value)
        {
            setValue(key, value.ToString());
        }

        public void clrValue(string key)
        {
            lock (fileLock)
            {
                Dictionary<string, string> values = Read();
                if (values.Remove(key))
                    Write(values);
            }
        }

        private Dictionary<string, string> Read()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            lock (fileLock)
            {
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                        values[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            return values;
        }

        private void Write(Dictionary<string, string> values)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values)
                lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}

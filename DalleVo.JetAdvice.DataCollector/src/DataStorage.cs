/*
 * Keeps the latest string value for each numeric OID id, per IP address, in memory and writes
 * everything to Collect.txt in a given directory, one line "ip oidID value" per entry. DataStorage
 * only holds a CollectStorage and forwards Save to it.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Timers;
using DalleVo.JetAdvice.Common;

namespace DalleVo.JetAdvice.DataCollector
{
	class DataStorage
	{
		public CollectStorage Collect { get; private set; }

		public DataStorage()
		{
			Collect = new CollectStorage();
		}

		public void Save(string path)
		{
			Collect.Save(path);
		}
	}

	class CollectStorage
	{
		private class OidInfo
		{
			public int OidID { get; set; }
			public string Value {get; set;}

			public String ToString(string ip)
			{
				StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(ip).Append(' ').Append(OidID).Append(' ').Append(Value);
				return builder.ToString();
			}
		}

		private class IpInfo
		{
			public string IP { get; set; }
			private Dictionary<int, OidInfo> dict = new Dictionary<int, OidInfo>();
			/// <summary>
			/// A repeated oidID overwrites the earlier value, so each IP keeps one entry per id.
			/// </summary>
			public void Add(int oidID, string value)
			{
				if (!dict.ContainsKey(oidID))
				{
					OidInfo o = new OidInfo();
					o.OidID = oidID;
					dict.Add(oidID, o);
				}
				dict[oidID].Value = value;
			}
			public void Save(StreamWriter s)
			{
				foreach (var oid in dict)
				{
					s.WriteLine(oid.Value.ToString(IP));
				}
			}
		}
		/// <summary>
		/// Entries are keyed by the IP string exactly as given, and there is no locking around Add
		/// or Save.
		/// </summary>
		private Dictionary<string, IpInfo> dict = new Dictionary<string, IpInfo>();

		public void Add(string ip, int oidID, string value)
		{
			if (!dict.ContainsKey(ip))
			{
				IpInfo p = new IpInfo();
				p.IP = ip;
				dict.Add(ip, p);
			}
			dict[ip].Add(oidID, value);
		}

		public void Save(string path)
		{
			try
			{
				// The separator is added here, so path is expected without a trailing one; "out"
				// gives "out\Collect.txt".
				string filename = path + "\\Collect.txt";

				Console.WriteLine("Check if old " + filename);
				// Any previous file is removed first, so the output holds only the current
				// content.
				if (File.Exists(filename))
				{
					Console.WriteLine("Deleting OLD " + filename);
					File.Delete(filename);
				}

				using (StreamWriter sw = File.CreateText(filename))
				{
					foreach (var ip in dict)
					{
						ip.Value.Save(sw);
					}
					Console.WriteLine("Saved");
					sw.Close();
				}
			}
			catch (Exception e)
			{
				// Any failure, including I/O errors, is only written to the console; Save returns
				// normally and the caller is not told.
				Console.WriteLine(e);
			}

		}
	}
}

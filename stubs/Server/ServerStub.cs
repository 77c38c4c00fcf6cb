// Stand-in for the central JetAdvice server (not part of the first commit): the service the data
// collectors talk to over WCF (IDataReceiver, the ServiceReference1 proxy's other end). It hosts
// IDataReceiver with WSHttpBinding(SecurityMode.None) on the loopback URL given on its command line:
//   mono JetAdvice.ServerStub.exe http://127.0.0.1:PORT/service1.svc [FOLDER]
// FOLDER (default: the current directory) holds inbox/, outbox/ and clients.txt (the client GUIDs
// handed out). GetDataSet takes inbox/<DataSets member>.xml once (the data set as DataSet XML, e.g.
// inbox/Job.xml: <JobRequest><Job><Job>Discover</Job></Job></JobRequest>), else sends an empty
// data set; SetDataSet writes outbox/<DataSets member>_<time>_<n>.xml (DataSet XML with schema).
// It runs until it is killed (Ctrl+C).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceModel;
using System.Threading;
using DalleVo.JetAdvice.Common;

namespace JetAdvice.ServerStub
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public class DataReceiverStub : IDataReceiver
	{
		const string UnknownAccountName = "Unknown Account Name";
		const string UnknownClientCode = "Unknown ClientCode";

		readonly string inbox, outbox, clientsFile;
		readonly HashSet<string> clients = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		int outCount;

		public DataReceiverStub(string folder)
		{
			inbox = Path.Combine(folder, "inbox");
			outbox = Path.Combine(folder, "outbox");
			clientsFile = Path.Combine(folder, "clients.txt");
			Directory.CreateDirectory(inbox);
			Directory.CreateDirectory(outbox);
			if (File.Exists(clientsFile))
				clients.UnionWith(File.ReadAllLines(clientsFile));
		}

		bool Known(string clientGUID, out string Error)
		{
			Error = clientGUID != null && clients.Contains(clientGUID) ? null : UnknownClientCode;
			return Error == null;
		}

		public string Register(out string Error, string accountName, string IP, string clientName, string clientVersion)
		{
			Console.WriteLine("Register " + accountName + " " + IP + " " + clientName + " " + clientVersion);
			if (string.IsNullOrEmpty(accountName))
			{
				Error = UnknownAccountName;
				return null;
			}
			Error = null;
			string guid = Guid.NewGuid().ToString();
			clients.Add(guid);
			File.AppendAllText(clientsFile, guid + Environment.NewLine);
			return guid;
		}

		public void UnRegister(out string Error, string accountName, string clientGUID)
		{
			Console.WriteLine("UnRegister " + accountName + " " + clientGUID);
			if (Known(clientGUID, out Error))
			{
				clients.Remove(clientGUID);
				File.WriteAllLines(clientsFile, clients);
			}
		}

		public string GetDataSet(out string Error, string clientGUID, DataSets dataset)
		{
			Console.WriteLine("GetDataSet " + clientGUID + " " + dataset);
			if (!Known(clientGUID, out Error))
				return null;
			DataSet ds = NewRequest(dataset);
			string file = Path.Combine(inbox, dataset + ".xml");
			if (File.Exists(file))
			{
				ds.ReadXml(file);
				File.Delete(file);
				Console.WriteLine("  sent " + file);
			}
			return Compressor.ToCompressed(ds);
		}

		/// <summary>The request class of the data set, so that an inbox file needs no schema.</summary>
		static DataSet NewRequest(DataSets dataset)
		{
			switch (dataset)
			{
				case DataSets.Job: return new JobRequest();
				case DataSets.Discover: return new DiscoverRequest();
				case DataSets.Collect: return new CollectRequest();
				case DataSets.Walk: return new WalkRequest();
				case DataSets.Main: return new MainDB();
				case DataSets.Watch: return new WatchRequest();
				case DataSets.AlertSetup: return new AlertSetupRequest();
				case DataSets.DeviceStatus: return new DeviceStatusRequest();
				case DataSets.RangeStatus: return new RangeStatusRequest();
				case DataSets.HttpCollect: return new HttpCollectRequest();
				default: return new DataSet();
			}
		}

		public void SetDataSet(out string Error, string clientGUID, DataSets dataset, string reply)
		{
			Console.WriteLine("SetDataSet " + clientGUID + " " + dataset);
			if (!Known(clientGUID, out Error))
				return;
			DataSet ds = new DataSet();
			Compressor.FromCompressed(reply, ds);
			string file = Path.Combine(outbox, dataset + "_" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + "_" + Interlocked.Increment(ref outCount) + ".xml");
			ds.WriteXml(file, XmlWriteMode.WriteSchema);
			Console.WriteLine("  wrote " + file);
		}

		public void LogMessage(out string Error, string clientGUID, string message)
		{
			Console.WriteLine("LogMessage " + clientGUID + ": " + message);
			Known(clientGUID, out Error);
		}

		public void ErrMessage(out string Error, string clientGUID, string message)
		{
			Console.WriteLine("ErrMessage " + clientGUID + ": " + message);
			Known(clientGUID, out Error);
		}

		public string Hello(string parm)
		{
			Console.WriteLine("Hello " + parm);
			return parm;
		}

		public void Flush(out string Error, string clientGUID)
		{
			Console.WriteLine("Flush " + clientGUID);
			Known(clientGUID, out Error);
		}

		public void StartMe(out string Error, string accountName, string IP, string clientName, string clientVersion)
		{
			Console.WriteLine("StartMe " + accountName + " " + IP + " " + clientName + " " + clientVersion);
			Error = null;
		}

		public void AddRanges(out string Error, string clientGUID, string ranges, out string result)
		{
			Console.WriteLine("AddRanges " + clientGUID + " " + ranges);
			result = Known(clientGUID, out Error) ? ranges : null;
		}

		public void AddRanges2(out string Error, string clientGUID, bool Exclude, string ranges, out string result)
		{
			Console.WriteLine("AddRanges2 " + clientGUID + " " + Exclude + " " + ranges);
			result = Known(clientGUID, out Error) ? ranges : null;
		}

		public void AddRanges3(out string Error, string clientGUID, bool Exclude, string ranges, out string result, string rangeName)
		{
			Console.WriteLine("AddRanges3 " + clientGUID + " " + Exclude + " " + ranges + " " + rangeName);
			result = Known(clientGUID, out Error) ? ranges : null;
		}

		public void Dispose()
		{
		}
	}

	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.WriteLine("usage: JetAdvice.ServerStub.exe http://127.0.0.1:PORT/service1.svc [FOLDER]");
				return 2;
			}
			Uri url = new Uri(args[0]);
			if (!url.IsLoopback)
			{
				Console.WriteLine("only a loopback URL: " + url);
				return 2;
			}
			string folder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
			ServiceHost host = new ServiceHost(new DataReceiverStub(folder), url);
			host.AddServiceEndpoint(typeof(IDataReceiver), new WSHttpBinding(SecurityMode.None), "");
			host.Open();
			Console.WriteLine("Listening on " + url + ", folder " + folder);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}

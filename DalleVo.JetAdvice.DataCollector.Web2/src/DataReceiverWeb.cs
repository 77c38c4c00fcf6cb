/*
 * Wraps a WCF service client with connection setup, proxy handling, error mapping and retry with
 * backoff. The service client is created lazily through the jaEndPoint property by Open, which
 * tries up to three configured server URLs in turn. Each public call takes the process-wide
 * ProcTimer lock. On failure, the looping calls pass the exception to NotifyException, which maps
 * it to an error code. NotifyError then either waits out the matching Status_ tracker's growing
 * delay so the loop retries, or throws to end it. Every failure drops the shared client, so the
 * next property access reopens it.
 */
using WELTERIX.JA.DataCollector.Config;
using WELTERIX.JA.Logger;
using WELTERIX.Tools;
using DalleVo.JetAdvice.Common;
using DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1;
using DataSets = DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.DataSets;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;

namespace DalleVo.JetAdvice.DataCollector.Web2
{
	/// <summary>
	/// Implements IProtocol on top of the generated Service1Client; one instance holds one client
	/// plus five backoff trackers.
	/// </summary>
	public class DataReceiverWeb : IDisposable, IProtocol
	{
		#region Singleton
		Service1Client _jaEndPoint = null;
		/// <summary>
		/// Lazily opens the client. Open throws when no server can be opened, so any access can
		/// throw; inside the retry loops that exception goes through NotifyException like a failed
		/// call.
		/// </summary>
		Service1Client jaEndPoint
		{
			get
			{
				if (_jaEndPoint == null)
				{
					Open();
				}

				return _jaEndPoint;
			}
		}
		#endregion Singleton

		#region Logger
		IDataCollectorSettings settings;
		ILogger _log = null;
		private void LogInformation(string s)
		{
			Console.WriteLine(s);
			if (_log != null)
				_log.LogInformation(s);
		}
		/// <summary>
		/// Writes the message and the exception's message to the console, and the full pair to the
		/// logger when one was given.
		/// </summary>
		private void LogError(string s, Exception e)
		{
			Console.WriteLine(s);
			Console.WriteLine(e.Message);
			if (_log != null)
				_log.LogError(s, e);
		}
		#endregion

		private static void SetCertificatePolicy()
		{
		}

		/// <summary>
		/// Five independent backoff trackers shared by all calls on this instance; each keeps its
		/// own current delay and pending event-log trace.
		/// </summary>
		private Status_Internet sInternet = new Status_Internet();
		private Status_EndPoint sEndpoint = new Status_EndPoint();
		private Status_Timeout sTimeout = new Status_Timeout();
		private Status_Comm sComm = new Status_Comm();
		private Status_ServerError sServerError = new Status_ServerError();
		/// <summary>
		/// Set by each NotifyException from a fresh internet probe and read by NotifyError to keep
		/// the internet tracker out of non-internet errors while offline.
		/// </summary>
		private bool internetDown;

		/// <summary>
		/// Either waits (one tracker claims the error and sleeps its delay), returns quietly for
		/// NoError, or throws. A plain return tells the caller's loop to retry.
		/// </summary>
		private void NotifyError(JetAdviceErrorCodes err, Exception inner)
		{
			// Swapping the field to null before tearing down means the next jaEndPoint access
			// builds a fresh client; teardown failures are swallowed because the old client is
			// already discarded.
			Service1Client old = Interlocked.Exchange(ref _jaEndPoint, null);
			try
			{
				if (old != null)
					old.Abort();
				if (old != null)
					old.Close();
			}
			catch (Exception)
			{
			}
			old = null;
			JaEventLogTrace tb = new JaEventLogTrace();
			// The cast keeps the numeric value of the error code, so the traced event is whichever
			// TraceID shares that value.
			TraceID trace = (TraceID)err;

			// Trackers are asked in order and evaluation stops at the first that claims the error.
			// Each tracker asked before it returns false and resets its own delay, and those after
			// it are not touched. Example: a TimeoutException with internet up resets the
			// internet, endpoint and comm delays, then the timeout tracker waits, while the
			// server-error tracker is skipped.
			if (
				false ||
				(!internetDown || err == JetAdviceErrorCodes.NoInternetException) && sInternet.NotifyError(err, inner) ||
				sEndpoint.NotifyError(err, inner) ||
				sComm.NotifyError(err, inner) ||
				sTimeout.NotifyError(err, inner) ||
				sServerError.NotifyError(err, inner) ||
				false)
			{
				//All notification should be done above.
			}
			else
			{
				// Reached only when no tracker claimed the code, e.g. Generic; these errors are
				// logged and thrown, ending the caller's retry loop.
				switch (err)
				{
					case JetAdviceErrorCodes.NoError: break;
					case JetAdviceErrorCodes.ThreadAbortException: throw inner;
					case JetAdviceErrorCodes.ThreadInterruptException: throw inner;
					default:
						tb.Error(trace);
						throw new JetAdviceException(err, inner);
				}
			}
		}

		/// <summary>
		/// Maps any exception from a service call to an error code. Returning means the caller
		/// should retry, and throwing ends its loop. When the internet probe fails, the network
		/// delay is waited out first, and the exception is then still classified below, past the
		/// internet status, which stays offline.
		/// </summary>
		private void NotifyException(Exception e)
		{
			// Probes the internet on every failure, so each retry costs up to two HTTP downloads
			// before the error is classified.
			internetDown = !InternetOk();
			if (internetDown)
			{
				NotifyError(JetAdviceErrorCodes.NoInternetException, null);
			}
			try
			{
				// Rethrowing the caught exception lets the typed catch clauses below do the
				// classification.
				throw e;
			}
			catch (JetAdviceException j)
			{
				// Only ServerError is retried. The more specific server codes built by
				// MakeServerException are rethrown from inside this catch and end the caller's
				// loop.
				switch (j.Error)
				{
					case JetAdviceErrorCodes.ServerError:
						NotifyError(JetAdviceErrorCodes.ServerError, j);
						break;
					default:
						throw j;
				}
			}
			catch (EndpointNotFoundException e2)
			{
				// Must stay above the CommunicationException clause, since
				// EndpointNotFoundException derives from it and would otherwise be caught as a
				// communication error.
				NotifyError(JetAdviceErrorCodes.EndpointNotFoundException, e2);
			}
			catch (CommunicationException ce2)
			{
				NotifyError(JetAdviceErrorCodes.CommunicationException, ce2);
			}
			catch (TimeoutException te2)
			{
				NotifyError(JetAdviceErrorCodes.TimeoutException, te2);
			}
			catch (System.Threading.ThreadAbortException tae2)
			{
				NotifyError(JetAdviceErrorCodes.ThreadAbortException, tae2);
			}
			catch (System.Threading.ThreadInterruptedException tie2)
			{
				NotifyError(JetAdviceErrorCodes.ThreadInterruptException, tie2);
			}
			catch (UriFormatException u2)
			{
				NotifyError(JetAdviceErrorCodes.Generic, u2);
			}
			catch (Exception e1)
			{
				// Anything unrecognised becomes Generic, which no tracker claims, so NotifyError
				// throws a JetAdviceException.
				NotifyError(JetAdviceErrorCodes.Generic, e1);
			}
		}
		/// <summary>
		/// The same FastEventUpdate flag goes to all five trackers; when true, a state change is
		/// written to the event log at once instead of after its settling time.
		/// </summary>
		public DataReceiverWeb(IDataCollectorSettings settings, ILogger log, bool FastEventUpdate)
		{
			sTimeout.FastEventUpdate = FastEventUpdate;
			sInternet.FastEventUpdate = FastEventUpdate;
			sComm.FastEventUpdate = FastEventUpdate;
			sEndpoint.FastEventUpdate = FastEventUpdate;
			sServerError.FastEventUpdate = FastEventUpdate;
			_log = log;

			this.settings = settings;
			try
			{
				SetCertificatePolicy();
			}
			catch (Exception e) { throw e; }
		}
		#region Network
		/// <summary>
		/// Any exception, including timeouts and HTTP errors, yields false; a success downloads the
		/// whole response body.
		/// </summary>
		public static bool UrlOk(string path)
		{
			try
			{
				WebClient request = new WebClient();

				request.DownloadString(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		public static bool InternetOk()
		{
			// The second site is only tried when the first fails.
			return (UrlOk("http://www.google.com") || UrlOk("http://www.microsoft.com"));
		}
		public static bool JetAdviceServerOk()
		{
			return UrlOk("http://app.collector.example");
		}
		/// <summary>
		/// Probes the configured primary service URL directly; any failure gives false.
		/// </summary>
		private bool EndpointOk()
		{
			try
			{
				string ep = settings.GetValue("ServerURL1", "");
				WebClient request = new WebClient();

				request.DownloadString(ep);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public class ProcTimerEventArgs : EventArgs
		{
			public string Func { get; set; }
			public TimeSpan TimeUsed { get; set; }
		}
		#region Protect Proc
		public delegate void ProcTimerEventHandler(object sender, ProcTimerEventArgs e);
		/// <summary>
		/// A lock held for the duration of one service call. The counter is static, so only one
		/// call runs at a time across all DataReceiverWeb instances, and a caller blocked here can
		/// wait through another call's whole backoff period.
		/// </summary>
		class ProcTimer : IDisposable
		{
			static int locked = 0;
			string Func;
			DataReceiverWeb DataReceiver;
			DateTime start = DateTime.Now;
			public ProcTimer(string Func, DataReceiverWeb DataReceiver)
			{
				// Spins in 10 ms sleeps until it swaps 0 to 1. It is not re-entrant: taking a
				// second ProcTimer on a thread that already holds one would wait forever.
				while (1 == Interlocked.Exchange(ref locked, 1))
				{
					Thread.Sleep(10);
				}
				this.Func = Func;
				this.DataReceiver = DataReceiver;
			}

			#region IDisposable Members

			public void Dispose()
			{
				// Releases the lock; the using blocks guarantee this also runs when a call throws.
				Interlocked.Exchange(ref locked, 0);
			}

			#endregion
		}
		#endregion

		#endregion

		IWebProxy OldDefaultWebProxy;
		/// <summary>
		/// Creates and opens the service client. The default proxy is saved at the first Open, before
		/// it is replaced, so that Close can put it back.
		/// </summary>
		private void Open()
		{
			Exception ex = null;
			if (OldDefaultWebProxy == null)
				OldDefaultWebProxy = WebRequest.DefaultWebProxy;

			#region Proxy
			bool useProxy = settings.GetValue("UseProxy", false);
			// ProxyAutoDetect defaults to the opposite of UseProxy. Example: UseProxy=true with no
			// ProxyAutoDetect setting gives autodetect false, so a manual proxy is set.
			// UseProxy=false with no setting leaves the default proxy alone.
			if (!settings.GetValue("ProxyAutoDetect", !useProxy))
			{
				LogInformation("Using Proxy");
				string psProxyAddress = settings.GetValue("ProxyAddress", "");
				int piProxyPort = settings.GetValue("ProxyPort", 8080);

				// Without an address nothing is changed, even when manual proxy mode was chosen.
				if (!string.IsNullOrEmpty(psProxyAddress))
				{
					LogInformation("ProxyAddress=" + psProxyAddress);
					LogInformation("ProxyPort=" + piProxyPort);
					LogInformation("WindowsIdentity.GetCurrent().Name=" + WindowsIdentity.GetCurrent().Name.ToString());
					LogInformation("WindowsIdentity.GetCurrent().AuthenticationType=" + WindowsIdentity.GetCurrent().AuthenticationType.ToString());
					WebRequest.DefaultWebProxy = new WebProxy(psProxyAddress, piProxyPort)
					{
						Credentials = CredentialCache.DefaultCredentials
					};
				}
			}
			#endregion

			string s;
			List<string> Servernames = new List<string>();

			// ServerURL1 has a built-in default while ServerURL2 and ServerURL3 are optional;
			// empty values are skipped, so the list holds zero to three URLs in priority order.
			s = settings.GetValue("ServerURL1", "https://service.collector.example/v2/service1.svc");
			if (!string.IsNullOrEmpty(s)) Servernames.Add(s);
			s = settings.GetValue("ServerURL2", "");
			if (!string.IsNullOrEmpty(s)) Servernames.Add(s);
			s = settings.GetValue("ServerURL3", "");
			if (!string.IsNullOrEmpty(s)) Servernames.Add(s);

			// The first URL whose client opens wins and Open returns; later URLs are only tried
			// after earlier ones fail.
			foreach (string serverUrl in Servernames)
			{
				try
				{
					LogInformation("Using EndPoint:" + serverUrl);

					_jaEndPoint = new Service1Client("WSHttpBinding_IService1", serverUrl);
					_jaEndPoint.InnerChannel.Opened += new EventHandler(InnerChannel_Opened);
					_jaEndPoint.InnerChannel.Closed += new EventHandler(InnerChannel_Closed);

					((WSHttpBinding)jaEndPoint.Endpoint.Binding).UseDefaultWebProxy = true;

					// UseWinLogin defaults to true; the stored username and password are decrypted
					// with EncDec.Decrypt and set as the client's Windows credentials.
					if (settings.GetValue("UseWinLogin", true))
					{
						string psUnknownSecret = "<secret-key>";
						string sUsername = "<encrypted-username>";
						string sPassword = "<encrypted-password>";
						sUsername = EncDec.Decrypt(sUsername, psUnknownSecret);
						sPassword = EncDec.Decrypt(sPassword, psUnknownSecret);
						_jaEndPoint.ClientCredentials.Windows.ClientCredential.UserName = sUsername;
						_jaEndPoint.ClientCredentials.Windows.ClientCredential.Password = sPassword;
					}
					// Opening here makes connection failures surface inside this loop, so the next
					// server can be tried.
					_jaEndPoint.Open();
					return;
				}
				catch (Exception e)
				{
					// Keeps the latest failure and aborts the half-built client so the field is
					// null before the next URL is tried.
					ex = e;
					if (_jaEndPoint != null)
						_jaEndPoint.Abort();
					_jaEndPoint = null;
				}
			}
			// Rethrows the last server's failure. With no URL configured, ex is still null, and
			// throwing null raises a NullReferenceException.
			throw ex;
		}

		private void ChannelFactory_Faulted(object sender, EventArgs e)
		{
		}

		private void InnerChannel_Closed(object sender, EventArgs e)
		{
		}

		private void InnerChannel_Opened(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Closes the client and puts back the default proxy saved by the first Open; all failures
		/// are swallowed.
		/// </summary>
		private void Close()
		{
			try
			{
				if (_jaEndPoint != null)
				{
					LogInformation("Closing Endpoint");
					_jaEndPoint.Close();
				}

				Console.WriteLine("Restore DefaultProxy");
				WebRequest.DefaultWebProxy = OldDefaultWebProxy;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Disposal never throws; any error from Close is discarded.
		/// </summary>
		public void Dispose()
		{
			try
			{

				Close();

			}
			catch (Exception)
			{
			}

		}

		#region Neue
		const string URN_USERNOTKNOWN = "Unknown Account Name";
		const string URN_NOCLIENTKNOWN = "No Client available to the Account:";
		const string URN_CLIENTNOTACTIVE = "Client not activated ";
		const string URN_UNKNOWNCLIENTCODE = "Unknown ClientCode";
		/// <summary>
		/// Maps the service's error text to an exception, or null when there is none. The first two
		/// messages are matched as prefixes, the last two anywhere in the text. Other text becomes
		/// a ServerError carrying it, which NotifyException retries, while the specific codes end
		/// the caller's loop.
		/// </summary>
		private Exception MakeServerException(string ServerException)
		{
			if (ServerException != null)
			{
				if (ServerException.StartsWith(URN_USERNOTKNOWN))
				{
					return new JetAdviceException(JetAdviceErrorCodes.ServerError_UnknownAccountName);
				}
				else if (ServerException.StartsWith(URN_NOCLIENTKNOWN))
				{
					return new JetAdviceException(JetAdviceErrorCodes.ServerError_NoClientAvailable);
				}
				else if (ServerException.Contains(URN_CLIENTNOTACTIVE))
				{
					return new JetAdviceException(JetAdviceErrorCodes.NotActivate);
				}
				else if (ServerException.Contains(URN_UNKNOWNCLIENTCODE))
				{
					return new JetAdviceException(JetAdviceErrorCodes.UnknownClientCode);
				}
				else
				{
					return new JetAdviceException(JetAdviceErrorCodes.ServerError, ServerException);
				}
			}
			return null;
		}

		/// <summary>
		/// Every service call that returns error text passes it here, so server-reported errors
		/// travel the same exception path as transport failures.
		/// </summary>
		private void ErrorTest(string ServerException)
		{
			Exception e = MakeServerException(ServerException);
			if (e != null)
				throw e;
		}

		/// <summary>
		/// Returns the raw reply string; the typed Get*Request wrappers below turn it into their
		/// request objects.
		/// </summary>
		private string GetDataSet(string FuncName, string clientGUID, DataSets ds)
		{
			using (new ProcTimer(FuncName, this))
			{
				// Repeats until the call succeeds or NotifyException throws; each failed round
				// sleeps in a tracker before the next.
				for (;;)
				{
					try
					{
						string reply = jaEndPoint.GetDataSet(clientGUID, ds, out string ServerException);
						ErrorTest(ServerException);
						return reply;
					}
					catch (Exception e)
					{
						NotifyException(e);
					}
				}
			}
		}
		public void SetDataSet(string FuncName, string clientGUID, DataSets ds, string reply)
		{
			using (new ProcTimer(FuncName, this))
			{
				for (;;)
				{
					try
					{
						string ServerException = jaEndPoint.SetDataSet(clientGUID, ds, reply);
						ErrorTest(ServerException);
						return;
					}
					catch (Exception e)
					{
						NotifyException(e);
					}
				}
			}
		}

		/// <summary>
		/// Not retried: transport and server errors reach the caller directly, without backoff or
		/// dropping the client.
		/// </summary>
		public string Register(string accountName, string IP, string clientName, string clientVersion)
		{
			using (new ProcTimer("Register", this))
			{
				string reply = jaEndPoint.Register(accountName, IP, clientName, clientVersion, out string ServerException);
				ErrorTest(ServerException);
				return reply;
			}
		}

		public void UnRegister(string accountName, string clientGUID)
		{
			using (new ProcTimer("UnRegister", this))
			{
				string ServerException = jaEndPoint.UnRegister(accountName, clientGUID);
				ErrorTest(ServerException);
			}
		}

		public void StartMe(string accountName, string IP, string clientName, string clientVersion)
		{
			using (new ProcTimer("StartMe", this))
			{
				for (;;)
				{
					try
					{
						string ServerException = jaEndPoint.StartMe(accountName, IP, clientName, clientVersion);
						ErrorTest(ServerException);
						return;
					}
					catch (Exception e)
					{
						NotifyException(e);
					}
				}
			}
		}
		public void ProcessStat(ClientStatistics stat)
		{
			//Not implemented
		}
		#endregion Neue

		#region Machinepool DC
		/// <summary>
		/// No retry loop. The result is first set to the input and then replaced by the service's
		/// out value.
		/// </summary>
		public void AddRanges(string clientGUID, string ranges, out string result)
		{
			using (new ProcTimer("AddRanges", this))
			{
				result = ranges;
				string ServerException = jaEndPoint.AddRanges(clientGUID, ranges, out result);
				ErrorTest(ServerException);
			}
		}

		public void AddRanges2(string clientGUID, bool Exclude, string ranges, out string result)
		{
			using (new ProcTimer("AddRanges2", this))
			{
				result = ranges;
				string ServerException = jaEndPoint.AddRanges2(clientGUID, Exclude, ranges, out result);
				ErrorTest(ServerException);
			}
		}

		public void AddRanges3(string clientGUID, bool Exclude, string ranges, out string result, string rangeName)
		{
			using (new ProcTimer("AddRanges3", this))
			{
				result = ranges;
				string ServerException = jaEndPoint.AddRanges3(clientGUID, Exclude, ranges, rangeName, out result);
				ErrorTest(ServerException);
			}
		}

		/// <summary>
		/// Returns the GUID unchanged.
		/// </summary>
		public string ClientGUID_Name(string clientGUID)
		{
			return clientGUID;
		}
		public string Hello(string parm)
		{
			using (new ProcTimer("Hello", this))
			{
				return jaEndPoint.Hello(parm);
			}
		}
		#endregion

		#region dataset

		/// <summary>
		/// Each getter fetches one dataset kind with the retrying GetDataSet and passes the reply
		/// string to the matching type's constructor.
		/// </summary>
		public JobRequest GetJobRequest(string clientGUID)
		{
			return new JobRequest(GetDataSet("GetJobRequest", clientGUID, DataSets.Job));
		}

		public DiscoverRequest GetDiscoverRequest(string clientGUID)
		{
			return new DiscoverRequest(GetDataSet("GetDiscoverRequest", clientGUID, DataSets.Discover));
		}

		public DeviceStatusRequest GetDeviceStatusRequest(string clientGUID)
		{
			return new DeviceStatusRequest(GetDataSet("GetDeviceStatusRequest", clientGUID, DataSets.DeviceStatus));
		}

		public RangeStatusRequest GetRangeStatusRequest(string clientGUID)
		{
			return new RangeStatusRequest(GetDataSet("GetRangeStatusRequest", clientGUID, DataSets.RangeStatus));
		}

		public CollectRequest GetCollectRequest(string clientGUID)
		{
			return new CollectRequest(GetDataSet("GetCollectRequest", clientGUID, DataSets.Collect));
		}

		public HttpCollectRequest GetHttpCollectRequest(string clientGUID)
		{
			return new HttpCollectRequest(GetDataSet("GetHttpCollectRequest", clientGUID, DataSets.HttpCollect));
		}

		public WatchRequest GetWatchRequest(string clientGUID)
		{
			return new WatchRequest(GetDataSet("GetWatchRequest", clientGUID, DataSets.Watch));
		}

		public WalkRequest GetWalkRequest(string clientGUID)
		{
			return new WalkRequest(GetDataSet("GetWalkRequest", clientGUID, DataSets.Walk));
		}

		public MainDB GetMainDB(string clientGUID)
		{
			return new MainDB(GetDataSet("GetMainDB", clientGUID, DataSets.Main));
		}

		public AlertSetupRequest GetAlertSetupRequest(string clientGUID)
		{
			return new AlertSetupRequest(GetDataSet("GetAlertSetupRequest", clientGUID, DataSets.AlertSetup));
		}

		/// <summary>
		/// Each setter compresses its reply with Compressor.ToCompressed and uploads it via the
		/// retrying SetDataSet.
		/// </summary>
		public void SetWatchReply(string clientGUID, WatchReply reply)
		{
			SetDataSet("SetWatchReply", clientGUID, DataSets.Watch, Compressor.ToCompressed(reply));
		}

		public void SetDiscoverReply(string clientGUID, DiscoverReply reply)
		{
			SetDataSet("SetDiscoverReply", clientGUID, DataSets.Discover, Compressor.ToCompressed(reply));
		}

		public void SetCollectReply(string clientGUID, CollectReply reply)
		{
			SetDataSet("SetCollectReply", clientGUID, DataSets.Collect, Compressor.ToCompressed(reply));
		}

		public void SetHttpCollectReply(string clientGUID, HttpCollectReply reply)
		{
			SetDataSet("SetHttpCollectReply", clientGUID, DataSets.HttpCollect, Compressor.ToCompressed(reply));
		}

		public void SetWalkReply(string clientGUID, WalkReply reply)
		{
			SetDataSet("SetWalkReply", clientGUID, DataSets.Walk, Compressor.ToCompressed(reply));
		}

		public void SetTrapReply(string clientGUID, TrapReply reply)
		{
			SetDataSet("SetTrapReply", clientGUID, DataSets.Trap, Compressor.ToCompressed(reply));
		}

		#endregion dataset
		/// <summary>
		/// Both catch clauses pass the exception to NotifyException, so the UriFormatException
		/// clause behaves the same as the general one.
		/// </summary>
		public void LogMessage(string clientGUID, string message)
		{
			using (new ProcTimer("LogMessage", this))
			{
				for (;;)
				{
					try
					{
						string ServerException = jaEndPoint.LogMessage(clientGUID, message);
						ErrorTest(ServerException);
						return;
					}
					catch (UriFormatException u)
					{
						NotifyException(u);
					}
					catch (Exception e)
					{
						NotifyException(e);
					}
				}
			}
		}

		public void ErrMessage(string clientGUID, string message)
		{
			using (new ProcTimer("ErrMessage", this))
			{
				for (;;)
				{
					try
					{
						string ServerException = jaEndPoint.ErrMessage(clientGUID, message);
						ErrorTest(ServerException);
						return;
					}
					catch (Exception e)
					{
						NotifyException(e);
					}
				}
			}
		}

		/// <summary>
		/// Retries until success; the service's return value is not checked with ErrorTest.
		/// </summary>
		public void Flush(string clientGUID)
		{
			using (new ProcTimer("Flush", this))
			{
				for (;;)
				{
					try
					{
						jaEndPoint.Flush(clientGUID);
						return;
					}
					catch (Exception e)
					{
						NotifyException(e);
					}
				}
			}
		}

		#region Error Class
		/// <summary>
		/// One backoff tracker: Delay starts at InitDelaySec, doubles after each wait up to
		/// MaxDelaySec, and is reset by a success report. It also settles a pending state for
		/// eventLogDelay before writing it to the event log.
		/// </summary>
		class Status_
		{
			public bool FastEventUpdate { get; set; }
			JaEventLogTrace t = new JaEventLogTrace();

			private int InitDelaySec;
			private int MaxDelaySec;
			private TimeSpan eventLogDelay;

			public Status_(int InitDelaySec, int MaxDelaySec, int EventLogSec, TraceID initTrace)
			{
				this.InitDelaySec = InitDelaySec;
				this.MaxDelaySec = MaxDelaySec;
				this.eventLogDelay = TimeSpan.FromSeconds(EventLogSec);
				this.eventLogID = initTrace;

				ResetDelay();
			}

			/// <summary>
			/// Writes the pending trace only once it differs from the last logged one and has been
			/// pending at least eventLogDelay. The check runs only inside Trace, so a state that
			/// stops being reported is never logged.
			/// </summary>
			private void UpdateNew()
			{
				if (eventLogID != newID)
				{
					if (FastEventUpdate || DateTime.UtcNow - newDT >= eventLogDelay)
					{
						eventLogID = newID;
						t.Information(eventLogID);
					}
				}
			}

			TimeSpan Delay;
			TraceID eventLogID;
			TraceID newID;
			DateTime newDT;
			/// <summary>
			/// The pending time restarts only when the state changes. Example: with a 20 s delay,
			/// offline reported at t=0 and again at t=25 is logged at t=25. Because the constructor
			/// seeds eventLogID with the good-state trace, a first good report logs nothing.
			/// </summary>
			protected void Trace(TraceID id)
			{
				if (id != newID)
				{
					newID = id;
					newDT = DateTime.UtcNow;
				}

				UpdateNew();
			}

			protected void ResetDelay()
			{
				Delay = TimeSpan.FromSeconds(InitDelaySec);
			}

			/// <summary>
			/// Example for the internet tracker: 10, 20, 40 and on up to 2560 s, then 5120 is
			/// capped to 3600.
			/// </summary>
			private void AdjustDelay()
			{
				Delay = TimeSpan.FromSeconds(Delay.TotalSeconds * 2);
				if (Delay.TotalSeconds > MaxDelaySec)
					Delay = TimeSpan.FromSeconds(MaxDelaySec);
			}

			/// <summary>
			/// Sleeps the current delay in one-second steps, printing the remaining milliseconds
			/// each step, then sleeps the remainder. Example: 2500 ms prints 2500 and 1500 and then
			/// sleeps 500. It then doubles the delay for the next wait.
			/// </summary>
			protected void WaitDelay()
			{
				int msec = (int)Delay.TotalMilliseconds;
				for (; msec >= 1000; msec -= 1000)
				{
					System.Console.WriteLine(msec);
					System.Threading.Thread.Sleep(1000);
				}
				if (msec > 0)
				{
					System.Threading.Thread.Sleep(msec);
					msec = 0;
				}

				AdjustDelay();
			}
		}

		class Status_Internet : Status_
		{
			enum InternetStatus
			{
				Unknown,
				Online,
				Offline,
			}
			/// <summary>
			/// Starts at 10 s, capped at 3600 s, with 20 s before an internet state change is
			/// logged.
			/// </summary>
			public Status_Internet()
				: base(
					10
					, 3600
					, 20
					, TraceID.InternetGoingOnline
					)
			{

			}

			/// <summary>
			/// Claims only NoInternetException; any other code it is asked about counts as online
			/// and resets its delay.
			/// </summary>
			public bool NotifyError(JetAdviceErrorCodes err, Exception inner)
			{
				if (err == JetAdviceErrorCodes.NoInternetException)
				{
					Trace(TraceID.InternetGoingOffline);
					WaitDelay();
					return true;
				}
				else
				{
					Trace(TraceID.InternetGoingOnline);
					ResetDelay();
					return false;
				}
			}
		}

		class Status_EndPoint : Status_
		{
			enum EndpointStatus
			{
				Unknown,
				Online,
				Offline,
			}
			EndpointStatus endpointStatus;
			/// <summary>
			/// Starts at 1 s, so the first endpoint retries come quickly (1, 2, 4 s…), capped at
			/// 3600 s; state changes need 900 s to reach the event log.
			/// </summary>
			public Status_EndPoint()
				: base(
					1
					, 3600
					, 900
					, TraceID.EndpointGoingOnline
					)
			{

			}

			public bool NotifyError(JetAdviceErrorCodes err, Exception inner)
			{
				if (err == JetAdviceErrorCodes.EndpointNotFoundException)
				{
					Trace(TraceID.EndpointGoingOffline);
					endpointStatus = EndpointStatus.Offline;
					WaitDelay();
					return true;
				}
				else
				{
					Trace(TraceID.EndpointGoingOnline);
					endpointStatus = EndpointStatus.Online;
					ResetDelay();
					return false;
				}
			}
		}

		class Status_Timeout : Status_
		{
			enum TimeoutStatus
			{
				No,
				Yes,
			}
			TimeoutStatus timeoutStatus;
			/// <summary>
			/// Starts at 10 s, capped at 3600 s, with 900 s of settling before logging.
			/// </summary>
			public Status_Timeout()
				: base(
					10
					, 3600
					, 900
					, TraceID.TimeoutLeave
					)
			{

			}

			public bool NotifyError(JetAdviceErrorCodes err, Exception inner)
			{
				if (err == JetAdviceErrorCodes.TimeoutException)
				{
					Trace(TraceID.TimeoutEnter);
					timeoutStatus = TimeoutStatus.Yes;
					WaitDelay();
					return true;
				}
				else
				{
					Trace(TraceID.TimeoutLeave);
					timeoutStatus = TimeoutStatus.No;
					ResetDelay();
					return false;
				}
			}
		}

		class Status_Comm : Status_
		{
			enum CommStatus
			{
				No,
				Yes,
			}
			CommStatus commStatus;
			public Status_Comm()
				: base(
					10
					, 3600
					, 900
					, TraceID.CommLeave
					)
			{

			}

			public bool NotifyError(JetAdviceErrorCodes err, Exception inner)
			{
				if (err == JetAdviceErrorCodes.CommunicationException)
				{
					Trace(TraceID.CommEnter);
					commStatus = CommStatus.Yes;
					WaitDelay();
					return true;
				}
				else
				{
					Trace(TraceID.CommLeave);
					commStatus = CommStatus.No;
					ResetDelay();
					return false;
				}
			}
		}

		class Status_ServerError : Status_
		{
			public Status_ServerError()
				: base(
					10
					, 3600
					, 900
					, TraceID.ServerErrorLeave
					)
			{

			}

			/// <summary>
			/// Claims only the plain ServerError code. The specific server codes are rethrown in
			/// NotifyException before reaching the trackers.
			/// </summary>
			public bool NotifyError(JetAdviceErrorCodes err, Exception inner)
			{
				if (err == JetAdviceErrorCodes.ServerError)
				{
					Trace(TraceID.ServerErrorEnter);
					WaitDelay();
					return true;
				}
				else
				{
					Trace(TraceID.ServerErrorLeave);
					ResetDelay();
					return false;
				}
			}
		}
		#endregion

	}
}

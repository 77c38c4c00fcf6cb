/*
 * Starts the server stub executable under mono on a given loopback URL with its own temporary
 * folder, then blocks until it prints its "Listening on" line. Its standard output is collected so
 * that tests can poll Printed for expected lines. Inbox and Outbox are subfolders of Folder used
 * for exchanging files. Dispose kills the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace JetAdvice.Tests.Web
{
	/// <summary>Runs stubs/Server (the central server stand-in) as a process on a loopback URL.</summary>
	public sealed class ServerStubProcess : IDisposable
	{
		readonly StringBuilder output = new StringBuilder();
		readonly Process process;

		public string Url { get; }
		/// <summary>
		/// The "N" format gives 32 hex digits with no dashes, so each instance gets its own folder.
		/// </summary>
		public string Folder { get; } = Path.Combine(Path.GetTempPath(), "jetadvice-web-" + Guid.NewGuid().ToString("N"));
		public string Inbox => Path.Combine(Folder, "inbox");
		public string Outbox => Path.Combine(Folder, "outbox");

		public ServerStubProcess(string url)
		{
			Url = url;
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JetAdvice.ServerStub.exe");
			ManualResetEventSlim up = new ManualResetEventSlim();
			// The folder path is quoted in case it contains spaces, and redirecting output
			// requires UseShellExecute to be false.
			process = new Process { StartInfo = new ProcessStartInfo("mono", $"\"{exe}\" {url} \"{Folder}\"") { UseShellExecute = false, RedirectStandardOutput = true } };
			process.OutputDataReceived += (s, e) =>
			{
				// A null Data value marks the end of the output stream.
				if (e.Data == null) return;
				// The handler runs on a different thread from readers of Output, so both sides
				// lock the builder.
				lock (output) output.AppendLine(e.Data);
				if (e.Data.StartsWith("Listening on")) up.Set();
			};
			process.Start();
			process.BeginOutputReadLine();
			// If no ready line arrives within 30 seconds, the process is killed and the captured
			// output goes into the exception.
			if (!up.Wait(TimeSpan.FromSeconds(30)))
			{
				Dispose();
				throw new InvalidOperationException("server stub did not start: " + Output);
			}
		}

		public static string FreeUrl()
		{
			// Port 0 lets the system pick a free port, and the listener is stopped so the stub can
			// bind that port.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return $"http://127.0.0.1:{port}/service1.svc";
		}

		public string Output { get { lock (output) return output.ToString(); } }

		/// <summary>Whether the stand-in printed the text (its output arrives a little after the reply).</summary>
		public bool Printed(string text)
		{
			// Polls up to 50 times at 100 ms intervals, about five seconds.
			for (int i = 0; i < 50 && !Output.Contains(text); i++) Thread.Sleep(100);
			return Output.Contains(text);
		}

		public void Dispose()
		{
			try { if (!process.HasExited) process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
			// An IOException during folder cleanup is ignored, so Dispose does not throw.
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}

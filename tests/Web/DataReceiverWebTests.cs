/*
 * Exercises the DataReceiverWeb client against a server stub running as a separate process. The
 * class fixture starts one stub, builds one client and registers it once, and every test in the
 * class shares that client and its client code. Tests check results in three ways: by polling the
 * stub's printed output, by dropping XML files into its inbox, or by reading the files it writes
 * to its outbox. The last two tests build their own clients with temporary settings files to check
 * how calls behave against an absent server and against a malformed address.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DalleVo.JetAdvice.Common;
using DalleVo.JetAdvice.DataCollector.Web2;
using WELTERIX.JA.DataCollector.Config;
using Xunit;

namespace JetAdvice.Tests.Web
{
	public sealed class WebFixture : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so the stub is already listening and
		/// Url and Folder exist when the client is built.
		/// </summary>
		public readonly ServerStubProcess Server = new ServerStubProcess(ServerStubProcess.FreeUrl());
		public readonly DataReceiverWeb Web;
		public readonly string Guid;

		public WebFixture()
		{
			// The settings file lives inside the stub's Folder, so disposing the stub also deletes
			// it.
			Web = NewClient(Server.Url, Path.Combine(Server.Folder, "client.settings"));
			// This client code is reused by every test that passes a guid.
			Guid = Web.Register("Account", "127.0.0.1", "Collector", "1.0");
		}

		/// <summary>DataReceiverWeb as the program makes it: settings store with ServerURL1, UseWinLogin left on.</summary>
		public static DataReceiverWeb NewClient(string url, string settingsFile)
		{
			DataCollectorSettings settings = new DataCollectorSettings(settingsFile);
			settings.setValue(SettingsVar.SERVER_URL_1, url);
			return new DataReceiverWeb(settings, null, false);
		}

		public void Dispose()
		{
			// The client is disposed before the server it talks to is stopped.
			Web.Dispose();
			Server.Dispose();
		}
	}

	public class DataReceiverWebTests : IClassFixture<WebFixture>
	{
		readonly ServerStubProcess server;
		readonly DataReceiverWeb web;
		readonly string guid;

		public DataReceiverWebTests(WebFixture f)
		{
			server = f.Server;
			web = f.Web;
			guid = f.Guid;
		}

		[Fact]
		public void Register_then_UnRegister_and_what_the_server_refuses()
		{
			// A separate registration is used here so that unregistering it leaves the shared
			// fixture guid valid.
			string g = web.Register("Account", "127.0.0.1", "Collector", "1.0");
			Assert.True(Guid.TryParse(g, out _));
			web.UnRegister("Account", g);
			Assert.True(server.Printed("UnRegister Account " + g));

			// An empty account name and an unknown client code each fail with their own error
			// code.
			JetAdviceException e = Assert.Throws<JetAdviceException>(() => web.Register("", "127.0.0.1", "Collector", "1.0"));
			Assert.Equal(JetAdviceErrorCodes.ServerError_UnknownAccountName, e.Error);
			e = Assert.Throws<JetAdviceException>(() => web.UnRegister("Account", Guid.NewGuid().ToString()));
			Assert.Equal(JetAdviceErrorCodes.UnknownClientCode, e.Error);
		}

		[Fact]
		public void Hello_StartMe_messages_Flush_and_AddRanges_go_through()
		{
			Assert.Equal("ping", web.Hello("ping"));
			web.StartMe("Account", "127.0.0.1", "Collector", "1.0");
			web.LogMessage(guid, "log text");
			web.ErrMessage(guid, "error text");
			web.Flush(guid);
			web.AddRanges(guid, "127.0.0.1-127.0.0.9", out _);
			web.AddRanges2(guid, true, "127.0.0.2", out _);
			web.AddRanges3(guid, false, "127.0.0.3", out _, "office");
			// Each expected line must appear somewhere in the stub output, which is polled for up
			// to about five seconds.
			foreach (string line in new[] { "StartMe Account", "LogMessage " + guid + ": log text", "ErrMessage " + guid + ": error text",
				"Flush " + guid, "AddRanges " + guid, "AddRanges2 " + guid + " True", "AddRanges3 " + guid + " False 127.0.0.3 office" })
				Assert.True(server.Printed(line), line);
		}

		/// <summary>
		/// Any name not listed, including "RangeStatus", falls through to GetRangeStatusRequest.
		/// </summary>
		DataSet Get(string dataSet)
		{
			switch (dataSet)
			{
				case "Job": return web.GetJobRequest(guid);
				case "Discover": return web.GetDiscoverRequest(guid);
				case "Collect": return web.GetCollectRequest(guid);
				case "Walk": return web.GetWalkRequest(guid);
				case "Watch": return web.GetWatchRequest(guid);
				case "AlertSetup": return web.GetAlertSetupRequest(guid);
				case "HttpCollect": return web.GetHttpCollectRequest(guid);
				case "Main": return web.GetMainDB(guid);
				case "DeviceStatus": return web.GetDeviceStatusRequest(guid);
				default: return web.GetRangeStatusRequest(guid);
			}
		}

		[Theory]
		[InlineData("Job", "JobRequest", "Job", "Job")]
		[InlineData("Discover", "DiscoverRequest", "Range", "From")]
		[InlineData("Collect", "CollectRequest", "Collect", "OidID")]
		[InlineData("Walk", "WalkRequest", "Walk", "Oid")]
		[InlineData("Watch", "WatchRequest", "Watch", "IP")]
		[InlineData("AlertSetup", "AlertSetupRequest", "DeviceType", "ManufactorID")]
		[InlineData("HttpCollect", "HttpCollectRequest", "HttpCollect", "Page")]
		[InlineData("Main", "MainDB", "Printer", "IP")]
		[InlineData("DeviceStatus", "DeviceStatusRequest", "Device", "Status")]
		[InlineData("RangeStatus", "RangeStatusRequest", "Range", "Status")]
		public void Each_GetRequest_returns_the_typed_data_set_with_the_rows_the_server_held(string dataSet, string type, string table, string column)
		{
			// For "Job" this writes <JobRequest><Job><Job>7</Job></Job></JobRequest> to
			// inbox/Job.xml.
			File.WriteAllText(Path.Combine(server.Inbox, dataSet + ".xml"), $"<{type}><{table}><{column}>7</{column}></{table}></{type}>");
			DataSet got = Get(dataSet);
			// The returned object must be the typed data set whose class name matches the root
			// element.
			Assert.Equal(type, got.GetType().Name);
			Assert.Equal("7", got.Tables[table].Rows.Cast<DataRow>().Single()[column].ToString());
			// A second call must find no rows in that table, and a missing table counts as zero
			// rows.
			Assert.Equal(0, Get(dataSet).Tables[table]?.Rows.Count ?? 0);
		}

		[Theory]
		[InlineData("Trap")]
		[InlineData("Watch")]
		[InlineData("Discover")]
		[InlineData("Collect")]
		[InlineData("Walk")]
		[InlineData("HttpCollect")]
		public void Each_SetReply_arrives_at_the_server_with_its_rows(string dataSet)
		{
			DataSet reply;
			Action send;
			switch (dataSet)
			{
				case "Trap": { TrapReply r = new TrapReply(); reply = r; send = () => web.SetTrapReply(guid, r); break; }
				case "Watch": { WatchReply r = new WatchReply(); reply = r; send = () => web.SetWatchReply(guid, r); break; }
				case "Discover": { DiscoverReply r = new DiscoverReply(); reply = r; send = () => web.SetDiscoverReply(guid, r); break; }
				case "Collect": { CollectReply r = new CollectReply(); reply = r; send = () => web.SetCollectReply(guid, r); break; }
				case "Walk": { WalkReply r = new WalkReply(); reply = r; send = () => web.SetWalkReply(guid, r); break; }
				default: { HttpCollectReply r = new HttpCollectReply(); reply = r; send = () => web.SetHttpCollectReply(guid, r); break; }
			}
			DataTable t = reply.Tables[0];
			foreach (string n in new[] { "127.0.0.5", "127.0.0.6" })
				t.Rows.Add(t.Columns.Cast<DataColumn>().Select(c => c.DataType == typeof(int) ? 7 : c.DataType == typeof(DateTime) ? new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc) : (object)(c.ColumnName + n)).ToArray());
			send();

			DataSet got = new DataSet();
			// Single requires exactly one outbox file starting with the data set name and an
			// underscore, so each reply type is sent only once during the fixture's lifetime.
			got.ReadXml(Directory.GetFiles(server.Outbox, dataSet + "_*").Single());
			// Rows are compared value by value in column order.
			Assert.Equal(t.Rows.Cast<DataRow>().Select(r => r.ItemArray), got.Tables[t.TableName].Rows.Cast<DataRow>().Select(r => r.ItemArray));
		}

		[Fact]
		public async Task A_call_made_while_the_server_is_down_goes_through_once_it_comes_up()
		{
			string url = ServerStubProcess.FreeUrl();
			string settingsFile = Path.GetTempFileName();
			try
			{
				using (DataReceiverWeb late = WebFixture.NewClient(url, settingsFile))
				{
					// No server listens on this URL yet, so after three seconds the call must
					// still be pending rather than failed.
					Task call = Task.Run(() => late.StartMe("Late", "127.0.0.1", "Collector", "1.0"));
					await Task.Delay(3000);
					Assert.False(call.IsCompleted);
					using (ServerStubProcess up = new ServerStubProcess(url))
					{
						// WhenAny returns the call itself only if it finishes within 60 seconds of
						// the stub starting.
						Assert.Same(call, await Task.WhenAny(call, Task.Delay(TimeSpan.FromSeconds(60))));
						// Awaiting rethrows any exception the call ended with.
						await call;
						Assert.True(up.Printed("StartMe Late"));
					}
				}
			}
			finally
			{
				File.Delete(settingsFile);
			}
		}

		[Fact]
		public void LogMessage_to_a_malformed_server_address_fails_instead_of_retrying_at_once_forever()
		{
			string settingsFile = Path.GetTempFileName();
			try
			{
				using (DataReceiverWeb bad = WebFixture.NewClient("http://[bad", settingsFile))
				{
					Exception error = null;
					// A thread is used instead of a task so that a call that hangs can be aborted,
					// and any exception is kept for the asserts after Join.
					var call = new System.Threading.Thread(() => { try { bad.LogMessage(guid, "text"); } catch (Exception e) { error = e; } });
					call.Start();
					bool ended = call.Join(TimeSpan.FromSeconds(30));
					if (!ended) call.Abort();
					Assert.True(ended, "LogMessage kept retrying");
					// The failure must surface as a JetAdviceException carrying the Generic code.
					Assert.Equal(JetAdviceErrorCodes.Generic, Assert.IsType<JetAdviceException>(error).Error);
				}
			}
			finally
			{
				File.Delete(settingsFile);
			}
		}
	}
}

/*
 * Round-trips data through the Compressor helpers and the typed data set classes, and checks that
 * the settings store writes values to a file that another instance reads back. Each data test
 * compresses a filled set, reads it into a fresh typed set, and compares rows and column types.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DalleVo.JetAdvice.Common;
using WELTERIX.JA.DataCollector.Config;
using Xunit;

namespace JetAdvice.Tests.Common
{
    public class DataSetTests
    {
        [Fact]
        public void CompressedRequestReadsBackWithTheSameRows()
        {
            var sent = new CollectRequest();
            sent.Collect.Rows.Add("127.0.0.5", "public", 7, ".1.3.6.1.2.1.1.5.0");
            sent.Collect.Rows.Add("127.0.0.6", "private", 8, ".1.3.6.1.2.1.43.10.2.1.4.1.1");
            // The string constructor reads a compressed set into the typed class, so the columns
            // keep their types: OidID comes back as int, not as text.
            var got = new CollectRequest(Compressor.ToCompressed(sent));
            Assert.Equal(2, got.Collect.Rows.Count);
            Assert.Equal(sent.Collect.Rows[1].ItemArray, got.Collect.Rows[1].ItemArray);
            Assert.Equal(typeof(int), got.Collect.Columns["OidID"].DataType);

            var main = new DataSet();
            main.Tables.Add("Oids").Columns.Add("Oid");
            main.Tables[0].Rows.Add(".1.3.6");
            // A plain DataSet with an Oids table also reads into MainDB, so the sender needs no
            // typed class.
            Assert.Equal(".1.3.6", new MainDB(Compressor.ToCompressed(main)).Tables["Oids"].Rows[0]["Oid"]);
        }

        [Fact]
        public void TrapReplyTravelsWithTypedColumns()
        {
            var reply = new TrapReply();
            DateTime received = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            reply.TrapsCollected.AddTrapsCollectedRow("", ".1.3.6.1.4.1.11", "127.0.0.7", 6, 1, 12345, "vb", received);
            var back = new TrapReply();
            Compressor.FromCompressed(Compressor.ToCompressed(reply), back);
            DataRow row = back.TrapsCollected.Rows.Cast<DataRow>().Single();
            Assert.Equal("127.0.0.7", row["AgentAddress"]);
            Assert.Equal(12345, row["TimeStamp"]);
            // The value is compared in UTC, so the check holds whatever DateTimeKind it carries
            // after the round trip.
            Assert.Equal(received, ((DateTime)row["Received"]).ToUniversalTime());
        }

        [Fact]
        public void SettingsStoreKeepsValuesInItsFile()
        {
            // A GUID in the name keeps parallel or earlier runs from sharing the file.
            string file = Path.Combine(Path.GetTempPath(), "JetAdvice.Tests.Common." + Guid.NewGuid() + ".settings");
            try
            {
                var settings = new DataCollectorSettings(file);
                Assert.Equal("def", settings.GetValue(SettingsVar.SERVER_URL_1, "def"));
                settings.setValue(SettingsVar.SERVER_URL_1, "http://127.0.0.1:8080/service1.svc?a=b");
                settings.setValue(SettingsVar.PROXY_PORT, 3128);
                settings.setValue(SettingsVar.USE_WINLOGIN, false);
                settings.setValue(SettingsVar.CLIENT_GUID, "not a number");

                var again = new DataCollectorSettings(file);
                Assert.Equal("http://127.0.0.1:8080/service1.svc?a=b", again.GetValue(SettingsVar.SERVER_URL_1, ""));
                Assert.Equal(3128, again.GetValue(SettingsVar.PROXY_PORT, 8080));
                Assert.False(again.GetValue(SettingsVar.USE_WINLOGIN, true));
                // The stored text is no number, so an int read gives the default 5; the bool read
                // on the next line gives its default true as well.
                Assert.Equal(5, again.GetValue(SettingsVar.CLIENT_GUID, 5));
                Assert.True(again.GetValue(SettingsVar.CLIENT_GUID, true));

                again.clrValue(SettingsVar.PROXY_PORT);
                // The test expects a clear made through one instance to be seen through the other,
                // so values are read from the file rather than held only in memory.
                Assert.Equal(8080, settings.GetValue(SettingsVar.PROXY_PORT, 8080));
                // Values are stored as Name=Value lines, as UseWinLogin=False shows.
                Assert.Contains("UseWinLogin=False", File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

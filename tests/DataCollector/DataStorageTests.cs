/*
 * Checks that DataStorage.Save writes collected values to Collect.txt as lines of IP, OID number
 * and value, keeping only the last value added for each IP and OID pair.
 */
using System.IO;
using System.Linq;
using DalleVo.JetAdvice.DataCollector;
using Xunit;

namespace JetAdvice.Tests.DataCollector
{
    public class DataStorageTests
    {
        [Fact]
        public void Save_WritesIpOidValueLines_LatestValuePerOid()
        {
            string dir = Path.Combine(Path.GetTempPath(), "jetadvice-collect-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var storage = new DataStorage();
            storage.Collect.Add("127.0.0.21", 3, "old");
            storage.Collect.Add("127.0.0.22", 3, "other");
            storage.Collect.Add("127.0.0.21", 7, "1234");
            // This replaces old for the same IP and OID, so only new is written.
            storage.Collect.Add("127.0.0.21", 3, "new");
            storage.Save(dir);
            storage.Save(dir);                                   // a second save replaces the file
            // Sorted before comparing, so the test does not depend on the order of lines in the
            // file.
            var lines = File.ReadAllLines(Path.Combine(dir, "Collect.txt")).OrderBy(l => l).ToArray();
            Assert.Equal(new[] { "127.0.0.21 3 new", "127.0.0.21 7 1234", "127.0.0.22 3 other" }, lines);
            Directory.Delete(dir, true);
        }
    }
}

/*
 * Covers three helpers: building a DataTable from a type's properties, materialising a query with
 * retries on SQL errors, and deriving a release version and date from an assembly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using WELTERIX.Tools;
using WELTERIX.Tools.ReleaseHelpers;
using Xunit;

namespace JetAdvice.Tests.Tools
{
    public class DataTests
    {
        public abstract class Base
        {
            public int Hidden { get; set; }
        }

        public class Row : Base
        {
            public string Name { get; set; }
            public double? Level { get; set; }
            public DateTime? Seen { get; set; }
        }

        public class Bad
        {
            public decimal? Price { get; set; }
        }

        [Fact]
        public void ViewHelperBuildsTableFromType()
        {
            // Only properties declared on Row become columns, not the inherited Hidden. Nullable
            // types are unwrapped to their underlying type.
            var dt = new DataTable().AddColums(typeof(Row));
            Assert.Equal(new[] { "Name", "Level", "Seen" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(double), dt.Columns["Level"].DataType);
            Assert.Equal(typeof(DateTime), dt.Columns["Seen"].DataType);

            dt.AddRow(new Row { Name = "a", Level = 0.5 }).AddRow(new Row { Name = "b" });
            Assert.Equal(0.5, dt.Rows[0]["Level"]);
            // A null property becomes DBNull, and AddRow returns the table so calls can chain.
            Assert.Equal(DBNull.Value, dt.Rows[1]["Level"]);

            // Seen is null in every row, so it is removed; Level has one value, so it stays.
            dt.RemoveEmptyColumns();
            Assert.Equal(new[] { "Name", "Level" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Throws<NotSupportedException>(() => new DataTable().AddColums(typeof(Bad)));
        }

        [Fact]
        public void ToListWithSqlRetryReturnsTheQueryResult()
        {
            var q = new[] { "a", "b" }.AsQueryable().Where(s => s != "b");
            Assert.Equal(new[] { "a" }, q.ToListWithSqlRetry());
        }

        [Fact]
        public void ToListWithSqlRetryRetriesOnlySqlErrorsUpToTryCount()
        {
            var calls = 0;
            // SqlException has no public constructor, so one is made uninitialised. The calls
            // counter is shared with the closure, which is why each case resets it.
            Func<int, string> failTwice = i => ++calls <= 2 ? throw (SqlException)FormatterServices.GetUninitializedObject(typeof(SqlException)) : "ok";
            var q = new[] { 1 }.AsQueryable().Select(i => failTwice(i));

            // The query fails twice and then succeeds, so three tries are enough and two are not.
            // When the tries run out, a SqlException becomes the wrapper's inner exception.
            Assert.Equal(new[] { "ok" }, q.ToListWithSqlRetry(3, 0));

            calls = 0;
            var e = Assert.Throws<Exception>(() => q.ToListWithSqlRetry(2, 0));
            Assert.Equal("ToListWithSqlRetry fail after 2 retries", e.Message);
            Assert.IsType<SqlException>(e.InnerException);

            calls = 0;
            Func<int, string> other = i => { calls++; throw new InvalidOperationException(); };
            // Any other exception escapes unwrapped after a single call.
            Assert.Throws<InvalidOperationException>(() => new[] { 1 }.AsQueryable().Select(i => other(i)).ToListWithSqlRetry(3, 0));
            Assert.Equal(1, calls);
        }

        [Fact]
        public void ReleaseInfoFromAssemblyVersionOrFile()
        {
            var name = new AssemblyName("Release") { Version = new Version(1, 2, 100, 1800) };
            var dynamic = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            var info = new ReleaseInfo(dynamic, FrameworkVersion_Values.Framework461);
            Assert.Equal("1.2.100.1800", info.Version);
            // Build 100 is a count of days from the base day, and revision 1800 counts two-second
            // steps, which makes 3600 seconds, hence one hour past midnight.
            Assert.Equal(new DateTime(2000, 4, 10, 1, 0, 0), info.ReleasedDate);

            var xunit = typeof(FactAttribute).Assembly;
            var written = File.GetLastWriteTime(xunit.Location);
            // For Corev1 the date is the file's last write time. The version's last two parts are
            // rebuilt from that time the same way: days since the base, and half the seconds since
            // midnight.
            var file = new ReleaseInfo(xunit, FrameworkVersion_Values.Corev1);
            Assert.Equal(written, file.ReleasedDate);
            Assert.Equal($"2.9.{(written - new DateTime(2000, 1, 1)).Days}.{(int)written.TimeOfDay.TotalSeconds / 2}", file.Version);

            Assert.Throws<NotImplementedException>(() => new ReleaseInfo(xunit, FrameworkVersion_Values._NotDefined));
        }
    }
}

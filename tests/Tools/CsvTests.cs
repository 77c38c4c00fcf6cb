/*
 * Drives the CSV parser with text, bytes and streams, and checks the resulting table as
 * Header=Value pairs per row, built by Cells.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using WELTERIX.Tools.Tables;
using WELTERIX.Tools.Tables.Csv;
using Xunit;

namespace JetAdvice.Tests.Tools
{
    public class CsvTests
    {
        static string[][] Cells(StringTable t) =>
            t.Rows.Select(r => r.Cells.Select(c => c.Header + "=" + c.Value).ToArray()).ToArray();

        [Fact]
        public void TextBecomesRowsOfCellsByHeader()
        {
            // Semicolon and double quote are the defaults. A quoted field keeps its delimiter and
            // trailing space, a doubled quote becomes one, and an empty field gives an empty
            // value.
            var table = new CsvParseServiceImproved(new CsvOptions(new[] { "Name" }))
                .Parse("Name;Note\nAnn;\"a;b \"\"x\"\"\"\n\"Bo\";\n");

            Assert.Equal(new[] { new[] { "Name=Ann", "Note=a;b \"x\"" }, new[] { "Name=Bo", "Note=" } }, Cells(table));
        }

        [Fact]
        public void OptionsGiveDelimiterAndQuote()
        {
            var table = new CsvParseServiceImproved(new CsvOptions(',', '\'')).Parse("A,B\n'1,5','it''s'");

            Assert.Equal(new[] { new[] { "A=1,5", "B=it's" } }, Cells(table));
        }

        [Fact]
        public void EveryMissingRequiredHeaderIsNamed()
        {
            var service = new CsvParseServiceImproved(new CsvOptions(new[] { "IP", "Name", "Model" }));

            var e = Assert.Throws<Exception>(() => service.Parse("Name;Serial\nx;y"));
            // Every missing required header is listed, comma-joined in the order given, not just
            // the first one.
            Assert.Equal("Required Headers: IP,Model", e.Message);
        }

        [Fact]
        public void BytesWithByteOrderMarkAndStreamsParse()
        {
            var bytes = Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("Name\nÄrger")).ToArray();
            // The UTF-8 byte order mark is dropped before the header is read, so the column is
            // plain Name.
            Assert.Equal(new[] { new[] { "Name=Ärger" } }, Cells(new CsvParseServiceImproved().Parse(bytes)));

            var stream = new MemoryStream(Encoding.UTF8.GetBytes("Name\nx"));
            Assert.Equal(new[] { new[] { "Name=x" } }, Cells(new CsvParseServiceImproved().Parse(stream)));
            // Parse closes the stream it was given.
            Assert.False(stream.CanRead);
        }
    }
}

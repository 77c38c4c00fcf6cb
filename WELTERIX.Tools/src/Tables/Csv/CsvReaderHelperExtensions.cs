/*
 * Turns CSV input given as a string, byte array, stream or TextReader into a StringTable, with
 * each public overload narrowing its input toward a TextReader. The first line is split with the
 * passed line-parsing function to get the headers, which are checked against the required headers.
 * Every remaining line is split the same way and paired with those headers into a row by
 * CsvReaderHelper.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using WELTERIX.Tools.Tables;
using WELTERIX.Tools.Tables.Csv;

namespace WELTERIX.Tools.Tables.Csv
{
    static class CsvReaderHelperExtensions
    {
        static List<StringTableCell> ToStringTableRows(this IEnumerable<string> headers, string line, CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            return CsvReaderHelper.ToStringTableRows(headers, parseCsvLineFunc(line, options));
        }

        static StringTableRow ToStringTableRow(this IEnumerable<string> headers, string line, CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            return new StringTableRow(headers.ToStringTableRows(line, options, parseCsvLineFunc));
        }

        static StringTable ParseCsv(this IEnumerable<string> headers, TextReader reader, CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            // ToList reads every remaining line here, while the reader is still open inside the
            // caller's using block.
            return new StringTable(
                CsvReaderHelper.ReadLinesAsEnumeable(reader).Select(line => headers.ToStringTableRow(line, options, parseCsvLineFunc)).ToList()
                );
        }

        static StringTable ParseCsv(this TextReader reader, CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            // On empty input ReadLine returns null, so the parse function receives null as the
            // header line.
            var hs = parseCsvLineFunc(reader.ReadLine(), options);

            var failures = new List<string>();

            // Every missing header is collected before throwing, so the message names all of them:
            // for example, if A, B and C are required and the headers hold only A, the message is
            // "Required Headers: B,C". Matching uses exact, case-sensitive string equality.
            if (options.RequiredHeaders.Any())
            {
                foreach (var header in options.RequiredHeaders)
                {
                    if (!hs.Contains(header))
                    {
                        failures.Add(header);
                    }
                }
            }
            if(failures.Count > 0)
            {
                throw new Exception("Required Headers: " + string.Join(",", failures));
            }

            // The reader is already past the header line, so only data lines become rows.
            return hs.ParseCsv(reader, options, parseCsvLineFunc);
        }

        public static StringTable ParseCsv(this Stream stream, CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            // Disposing the StreamReader also closes the passed stream.
            using (var reader = new StreamReader(stream))
            {
                return reader.ParseCsv(options, parseCsvLineFunc);
            }
        }

        public static StringTable ParseCsv(this byte[] buffer, CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            using (var str = new MemoryStream(buffer))
            {
                return str.ParseCsv(options, parseCsvLineFunc);
            }
        }

        public static StringTable ParseCsv(this string data, CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            // UTF-8 matches the StreamReader's default encoding, which is used when the bytes are
            // read back.
            return Encoding.UTF8.GetBytes(data).ParseCsv(options, parseCsvLineFunc);
        }
    }
}

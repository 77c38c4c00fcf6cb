using System;
using System.Collections.Generic;
using System.IO;

namespace WELTERIX.Tools.Tables.Csv
{
    /// <summary>
    /// Parses CSV text, a stream or bytes into a StringTable: the first line names the columns,
    /// every later line is one row.
    /// </summary>
    public abstract class CsvParseServiceBase
    {
        public CsvOptions Options { get; }

        protected Func<string, CsvOptions, IEnumerable<string>> ParseCsvLineFunc { get; }

        protected CsvParseServiceBase(Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc) : this(new CsvOptions(), parseCsvLineFunc)
        {
        }

        protected CsvParseServiceBase(CsvOptions options, Func<string, CsvOptions, IEnumerable<string>> parseCsvLineFunc)
        {
            Options = options;
            ParseCsvLineFunc = parseCsvLineFunc;
        }

        public StringTable Parse(string data)
        {
            return data.ParseCsv(Options, ParseCsvLineFunc);
        }

        /// <summary>
        /// The stream is closed when parsing ends.
        /// </summary>
        public StringTable Parse(Stream stream)
        {
            return stream.ParseCsv(Options, ParseCsvLineFunc);
        }

        public StringTable Parse(byte[] buffer)
        {
            return buffer.ParseCsv(Options, ParseCsvLineFunc);
        }
    }
}

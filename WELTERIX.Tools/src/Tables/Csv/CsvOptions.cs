/*
 * Holds the delimiter, quote character and required header names that the CSV parsing code reads,
 * defaulting to semicolon and double quote.
 */
using System.Collections.Generic;
using System.Linq;

namespace WELTERIX.Tools.Tables.Csv
{
    public class CsvOptions
    {
        public char Delimiter { get; }

        public char Quote { get; }

        public IEnumerable<string> RequiredHeaders { get; }

        public CsvOptions(char delimiter = ';', char quote = '"', IEnumerable<string> requiredHeaders = null)
        {
            Delimiter = delimiter;
            Quote = quote;
            // A null header list becomes an empty list, so RequiredHeaders can be enumerated
            // without a null check.
            if(requiredHeaders == null)
            {
                this.RequiredHeaders = new List<string>();
            }
            else
            {
                this.RequiredHeaders = requiredHeaders.ToList();
            }
        }

        public CsvOptions(IEnumerable<string> requiredHeaders) : this(';', '"', requiredHeaders)
        {
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WELTERIX.Tools.Tables.Csv
{
    public static class CsvReaderHelper
    {
        /// <summary>
        /// Splits one line on options.Delimiter. A delimiter between quotes is part of the value,
        /// the quotes themselves are dropped, and a doubled quote inside quotes gives one quote.
        /// </summary>
        public static IEnumerable<string> ParseCsvLine3(string line, CsvOptions options)
        {
            var cells = new List<string>();
            if (line == null)
            {
                return cells;
            }

            var cell = new StringBuilder();
            var inQuotes = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (inQuotes)
                {
                    if (c != options.Quote)
                    {
                        cell.Append(c);
                    }
                    else if (i + 1 < line.Length && line[i + 1] == options.Quote)
                    {
                        cell.Append(c);
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else if (c == options.Quote)
                {
                    inQuotes = true;
                }
                else if (c == options.Delimiter)
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            cells.Add(cell.ToString());

            return cells;
        }

        /// <summary>
        /// Pairs headers and values by position; a row shorter or longer than the headers keeps
        /// only the pairs both have.
        /// </summary>
        public static List<StringTableCell> ToStringTableRows(IEnumerable<string> headers, IEnumerable<string> values)
        {
            return headers.Zip(values, (header, value) => new StringTableCell(header, value)).ToList();
        }

        public static IEnumerable<string> ReadLinesAsEnumeable(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                yield return line;
            }
        }
    }
}

/*
 * Wraps parsed rows as a table, copying the given sequence into its own list.
 */
using System.Collections.Generic;
using System.Linq;

namespace WELTERIX.Tools.Tables
{
    public class StringTable
    {
        public List<StringTableRow> Rows { get; }

        public StringTable(IEnumerable<StringTableRow> rows)
        {
            Rows = rows.ToList();
        }
    }
}

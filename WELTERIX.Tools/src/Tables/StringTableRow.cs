/*
 * Holds one row's cells; the constructor rejects null and copies the cells, so later changes to
 * the source leave the row unchanged.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace WELTERIX.Tools.Tables
{
    public class StringTableRow
    {
        public List<StringTableCell> Cells { get; }

        public StringTableRow(IEnumerable<StringTableCell> cells)
        {
            if (cells == null)
            {
                throw new ArgumentNullException(nameof(cells));
            }
            
            Cells = new List<StringTableCell>(cells);
        }
    }
}

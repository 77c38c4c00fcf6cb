/*
 * Sets up the base parsing service to split lines with CsvReaderHelper.ParseCsvLine3, either
 * without options or with the supplied CsvOptions.
 */
using System.Web;

namespace WELTERIX.Tools.Tables.Csv
{
    public class CsvParseServiceImproved : CsvParseServiceBase
    {
        public CsvParseServiceImproved() : base((str, csvOptions) => CsvReaderHelper.ParseCsvLine3(str, csvOptions))
        {
        }

        public CsvParseServiceImproved(CsvOptions options) : base(options, (str, csvOptions) => CsvReaderHelper.ParseCsvLine3(str, csvOptions))
        {
        }
    }
}

namespace WELTERIX.Tools.Tables
{
    /// <summary>
    /// One value of a row together with the name of the header it stands under.
    /// </summary>
    public class StringTableCell
    {
        public string Header { get; }

        public string Value { get; }

        public StringTableCell(string header, string value)
        {
            Header = header;
            Value = value;
        }
    }
}

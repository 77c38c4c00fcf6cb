/*
 * Pairs a byte buffer with an output format; the string constructor copies the raw UTF-16 chars
 * rather than encoding text.
 */
using System;
using WELTERIX.Definition;

namespace WELTERIX.Tools.Tables.Parsing
{
    public class OutputData
    {
        public byte[] Buffer { get; }
        public OutputFormat_Values Format { get; }

        public OutputData(byte[] buffer, OutputFormat_Values format)
        {
            this.Buffer = buffer;
            this.Format = format;
        }

        public OutputData(string str, OutputFormat_Values format)
        {
            // Two bytes per char, so "ab" gives a 4-byte buffer.
            this.Buffer = new byte[str.Length * 2];

            System.Buffer.BlockCopy(str.ToCharArray(), 0, Buffer, 0, this.Buffer.Length);

            this.Format = format;

        }
    }
}

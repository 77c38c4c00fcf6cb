using System;
using System.Data;
using System.IO;
using System.IO.Compression;

namespace DalleVo.JetAdvice.Common
{
    /// <summary>
    /// A data set travels as a string: the DataSet as XML with its schema, gzipped, base64-encoded.
    /// </summary>
    public static class Compressor
    {
        public static string ToCompressed(DataSet ds)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    ds.WriteXml(gz, XmlWriteMode.WriteSchema);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Reads a string written by ToCompressed into ds: rows of tables ds already has are added
        /// to them (columns matched by name), tables it lacks are added whole. Null or empty text
        /// adds nothing.
        /// </summary>
        public static void FromCompressed(string compressed, DataSet ds)
        {
            if (string.IsNullOrEmpty(compressed)) return;

            DataSet read = new DataSet();
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(compressed)))
            using (GZipStream gz = new GZipStream(ms, CompressionMode.Decompress))
            {
                read.ReadXml(gz, XmlReadMode.ReadSchema);
            }
            ds.Merge(read, false, MissingSchemaAction.Add);
        }
    }
}

/*
 * Stores profile properties by name and moves them to and from a pair of strings: a
 * colon-separated names string of name:kind:index:length records, and a values string that text
 * entries are sliced from. SetValues rebuilds the map from that pair. GetProperty, SetProperty and
 * GetNames read or change text entries, and GetValues writes the map back in the same format.
 * Binary entries (kind B) keep only their kind, index and length, which pass through unchanged,
 * and their contents are never read.
 */
using WELTERIX.Tools.ValueTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WELTERIX.Tools.AspNet
{
    public class AspNetProfile
    {
        /// <summary>
        /// Shared by every member; SetValues replaces its whole contents.
        /// </summary>
        private Dictionary<string, Data> Values = new Dictionary<string, Data>();

        public AspNetProfile()
        {
        }

        public void SetValues(string propertyNames, string propertyValuesString)
        {
            // Cleared first, so a null names string leaves the profile empty instead of keeping
            // earlier values.
            Values.Clear();

            if (propertyNames == null)
                return;

            string[] names = propertyNames.Split(':');
            int nameCount = 0;
            // Each record has four fields and the names string ends with a colon, so Split leaves
            // one empty trailing element: "A:S:0:3:" gives five parts, the test 0+4<5 reads one
            // record, then 4+4<5 stops.
            while (nameCount + 4 < names.Count())
            {
                string name = names[nameCount++];
                string kind = names[nameCount++];
                // int.Parse throws on a non-numeric index or length.
                int index = int.Parse(names[nameCount++]);
                int len = int.Parse(names[nameCount++]);

                if (kind != null)
                    switch (kind)
                    {
                        case "S":
                            // Substring throws if index plus length runs past the values string,
                            // and a duplicate name makes Add throw.
                            string value = propertyValuesString.Substring(index, len);
                            Values.Add(name, new StringData(value));
                            continue;

                        case "B":
                            // Only the position is kept, so GetValues can write the same record
                            // back.
                            Values.Add(name, new BinaryData(kind, index, len));
                            continue;
                    }

                // Reached only for kinds other than S and B, because both of those cases continue
                // the loop.
                throw new Exception("Unknown Kind " + kind);
            }
        }

        public void GetValues(out string propertyNames, out string propertyValuesString)
        {
            StringBuilder names = new StringBuilder();
            StringBuilder values = new StringBuilder();

            foreach (KeyValuePair<string, Data> pair in Values)
            {
                if (pair.Value is StringData)
                {
                    StringData d = pair.Value as StringData;

                    // Each text value's index is the values length before it is appended: "abc"
                    // then "de" give A:S:0:3: and B:S:3:2:, with values "abcde".
                    names.Append($"{pair.Key}:S:{values.Length}:{d.Value.Length}:");
                    values.Append(d.Value);
                }
                else
                {
                    BinaryData data = pair.Value as BinaryData;
                    names.Append($"{pair.Key}:{data.Kind}:{data.Index}:{data.Length}:");
                }
            }

            propertyNames = names.ToString();
            propertyValuesString = values.ToString();
        }

        /// <summary>
        /// Returns null both for a missing name and for a binary entry.
        /// </summary>
        public string GetProperty(string name)
        {
            if (Values.ContainsKey(name))
            {
                StringData d = Values[name] as StringData;
                if (d != null)
                    return d.Value;
            }

            return null;
        }

        public void SetProperty(string name, string value)
        {
            // A null value removes the entry, so null is never stored; a non-null value replaces
            // any existing entry, binary included, with text.
            if (value == null)
            {
                if (Values.ContainsKey(name))
                {
                    Values.Remove(name);
                }
            }
            else
            {
                if (Values.ContainsKey(name))
                {
                    Values[name] = new StringData(value);
                }
                else
                {
                    Values.Add(name, new StringData(value));
                }
            }
        }

        public void SetProperty(ProfileNameValue nameAndValue)
        {
            SetProperty(nameAndValue.Name, nameAndValue.Value);
        }

        /// <summary>
        /// Lists only text entries and leaves binary ones out.
        /// </summary>
        public IEnumerable<string> GetNames()
        {
            List<string> keys = new List<string>();

            foreach (KeyValuePair<string, Data> pair in Values)
                if (pair.Value is StringData)
                    keys.Add(pair.Key);

            return keys;
        }

        #region Data classes

        /// <summary>
        /// Common base so text and binary entries share one dictionary.
        /// </summary>
        private class Data
        {
            public Data()
            {
            }
        }

        private class StringData : Data
        {
            public string Value { get; set; }

            public StringData(string value)
            {
                Value = value;
            }
        }

        private class BinaryData : Data
        {
            public string Kind { get; set; }
            public int Index { get; set; }
            public int Length { get; set; }

            public BinaryData(string kind, int index, int len)
            {
                Kind = kind;
                Index = index;
                Length = len;
            }
        }

        #endregion Data classes

        #region Strings to store and retrieve

        /// <summary>
        /// Property names for use as keys with GetProperty and SetProperty.
        /// </summary>
        public const string FullName = "FullName";
        public const string LastName = "LastName";

        public const string Phone = "Phone";

        public const string Culture = "Culture";
        public const string UIculture = "UIculture";
        public const string TimeZone = "TimeZone";

        public const string isPrimaryContact = "isPrimaryContact";
        public const string AllowContact = "AllowContact";

        public const string SortDirection = "SortDirection";
        public const string ActiveWithin = "ActiveWithin";
        public const string PageSize = "PageSize";
        public const string Language = "Language";

        public const string SortExpression = "SortExpression";
        public const string PDFExportFormat = "PDFExportFormat";

        public const string MobileNo = "MobileNo";

        public const string GroupBy1 = "GroupBy1";
        public const string GroupBy2 = "GroupBy2";
        public const string Filter = "Filter";

        #endregion Strings to store and retrieve
    }
}

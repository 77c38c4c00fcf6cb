using System;
using System.Text;

namespace DalleVo.Snmp
{
	/// <summary>
	/// An OCTET STRING, one char a byte as Builder reads it.
	/// useHpEncoding: every caller passes true (Session.SetStr; Builder with the Session's flag,
	/// true in DCDiscover, DCTrapper and SessionFactory): the sessions talk to HP printers, which
	/// send the strings of their own MIB behind the two-byte HP symbol set code 0x01 0x15
	/// (Roman-8). With the flag ToString gives the text without that code; the bytes on the wire
	/// stay as they are.
	/// </summary>
	public class TagString : Tag
	{
		string value;
		bool UseHpEncoding;

		public TagString(string value, bool useHpEncoding)
			: base(TAG_STRING)
		{
			this.value = value;
			UseHpEncoding = useHpEncoding;
		}

		internal TagString(Builder B, bool useHpEncoding)
			: base(B)
		{
			B.BuildString(out TagNo, out value);
			UseHpEncoding = useHpEncoding;
		}

		public override string Contents()
		{
			return value;
		}

		// IFormattable interface
		public override string ToString(string format, IFormatProvider formatProvider)
		{
			if (formatProvider != null)
			{
				ICustomFormatter formatter = formatProvider.GetFormat(GetType()) as ICustomFormatter;
				if (formatter != null)
					return formatter.Format(format, this, formatProvider);
			}
			if (format == null) format = "G";
			string text = value;
			if (UseHpEncoding && text.Length >= 2 && text[0] == (char)0x01 && text[1] == (char)0x15)
				text = text.Substring(2);
			switch (format)
			{
				case "G":
					break;
				case "dump":
					return "STRING:\"" + text + "\"";
			}
			return text;
		}
	}
}

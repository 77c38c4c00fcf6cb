/*
 * Decodes and re-encodes the type-length-value values inside SNMP packets. Builder holds the
 * packet bytes and a cursor; Build peeks at the tag byte at the cursor and creates the matching
 * Tag subclass. That subclass's internal constructor calls one Build* method, which reads the tag
 * byte, the length and the payload, and leaves the cursor just past them. Sequences and PDUs call
 * Build again for each child, so nested values are decoded depth first. Encoding runs the other
 * way: ToBytes writes the tag, a length and then Contents(), as a string whose chars each stand
 * for one byte.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DalleVo.Snmp
{
	// ASN.1 type encoding (Type-Length-Value) tags

	internal class Builder
	{
		byte[] Data;
		/// <summary>
		/// The cursor is shared by every tag built from this Builder, so tags must be read in
		/// packet order; each Build* method must consume exactly its own bytes.
		/// </summary>
		int i = 0;
		protected IMibNameResolver resolver;
		bool UseHpEncoding;


		internal Builder(byte[] Data, IMibNameResolver Resolver, bool UseHpEncoding)
		{
			this.Data = Data;
			this.i = 0;
			resolver = Resolver;
			this.UseHpEncoding = UseHpEncoding;
		}

		internal IMibNameResolver Resolver
		{
			get
			{
				return resolver;
			}
			set
			{
				resolver = value;
			}
		}

		/// <summary>
		/// Does not advance the cursor; the chosen constructor reads the tag byte itself. Counter,
		/// Gauge and TimeTicks become TagInteger and keep their own TagNo, and any unlisted tag
		/// becomes TagOther with its raw payload.
		/// </summary>
		private Tag Build()
		{
			switch (Data[i])
			{
				case Tag.TAG_INTEGER:
				case Tag.TAG_INT_COUNTER:
				case Tag.TAG_INT_GAUGE:
				case Tag.TAG_INT_TIMETICKS:
					return new TagInteger(this);
				case Tag.TAG_STRING:
					return new TagString(this, UseHpEncoding);
				case Tag.TAG_NULL:
					return new TagNull(this);
				case Tag.TAG_OID:
					return new TagOid(this);
				case Tag.TAG_SEQUENCE:
					return new TagSequence(this);
				case Tag.TAG_IPADDR:
					return new TagIpAddress(this);
				case Tag.TAG_PDU_GET:
					return new TagPdu(this);
				case Tag.TAG_PDU_NEXT:
					return new TagPdu(this);
				case Tag.TAG_PDU_RESPONSE:
					return new TagPdu(this);
				case Tag.TAG_PDU_SET:
					return new TagPdu(this);
				case Tag.TAG_PDU_TRAP:
					return new TagTrap(this);
				default:

					return new TagOther(this);
			}
		}
		/// <summary>
		/// In the short form the byte is the length. In the long form its low 7 bits count the
		/// length bytes that follow: 0x82 0x01 0x2C gives 300. More than four length bytes, a
		/// length that runs past the data, or a negative result from a four-byte length all throw
		/// FormatException.
		/// </summary>
		internal int BuildPayloadLen()
		{
			byte LenByte = Data[i++];
			int Len = LenByte;

			if (LenByte >= 128)
			{
				int HOWMANYBYTES = LenByte & 0x7F;
				if (HOWMANYBYTES > sizeof(int) || HOWMANYBYTES > Data.Length - i)
					throw new FormatException("Invalid tag length encoding");
				Len = 0;
				while (HOWMANYBYTES-- > 0)
					Len = (Len << 8) + Data[i++];
			}
			if (Len < 0 || Len > Data.Length - i)
				throw new FormatException("Tag length exceeds packet size");
			return Len;
		}
		internal void BuildInteger(out int TagNo, out long value)
		{
			TagNo = Data[i++];
			int payloadLen = BuildPayloadLen();
			// An empty payload decodes as 0.
			value = 0;
			if (payloadLen > 0)
			{
				// Two's complement: the first byte carries the sign, so 0xFF reads as -1.
				value = (sbyte)Data[i++];
				payloadLen--;
			}
			while (payloadLen > 0)
			{
				// Worked example: payload 0xFF 0x38 starts at -1, then becomes -1 * 256 + 0x38 =
				// -200.
				value = (value << 8) + Data[i++];
				payloadLen--;
			}
		}
		// Tag 4 is a string, a sequence of characters
		internal void BuildString(out int TagNo, out string value)
		{
			int Length;

			TagNo = Data[i++];
			Length = BuildPayloadLen();

			StringBuilder sb = new StringBuilder();
			// Each byte becomes the char of the same value; no text decoding is done here.
			while (Length-- > 0)
				sb.Append((char)Data[i++]);

			value = sb.ToString();
		}
		// Tag 5 is a NULL
		internal void BuildNull(out int TagNo)
		{
			TagNo = Data[i++];
			int Length = BuildPayloadLen();
			// NULL normally has length 0, but any payload is skipped so the cursor stays aligned.
			for (; Length > 0; Length--)
				i++;
		}
		// Tag X is an unsupported type but we must do something so insert what we can
		internal void BuildOther(out int TagNo, out byte[] value)
		{
			int Length;

			TagNo = Data[i++];
			Length = BuildPayloadLen();
			value = new byte[Length];
			int j = 0;
			while (Length-- > 0)
				value[j++] = Data[i++];
		}
		internal void BuildIpAddress(out int TagNo, out byte[] value)
		{
			int Length;

			TagNo = Data[i++];
			Length = BuildPayloadLen();
			value = new byte[Length];
			int j = 0;
			while (Length-- > 0)
				value[j++] = Data[i++];
		}
		//
		// Find and process a tag type OID 
		//
		internal void BuildOid(out int TagNo, out uint[] value)
		{
			TagNo = Data[i++];
			List<uint> r = new List<uint>();

			int bytescount = BuildPayloadLen();

			if (bytescount > 0)
			{
				// The first byte packs the first two arcs as 40 * X + Y, so 0x2B gives 1 and 3.
				uint val1 = Data[i] / 40u;
				uint val2 = Data[i] % 40u;
				i++;
				bytescount--;
				r.Add(val1);
				r.Add(val2);
			}

			while (bytescount > 0)
			{
				uint val = 0;

				// Later arcs are base 128, with the high bit marking that more bytes follow: 0x81
				// 0x00 gives 128.
				while (Data[i] >= 0x80)
				{
					val = (val << 7) + (Data[i++] & 0x7Fu);
					bytescount--;
				}
				val = (val << 7) + (Data[i++] & 0x7Fu);
				bytescount--;
				r.Add(val);
			}

			value = r.ToArray();
		}

		internal void BuildSequence(out int TagNo, out List<Tag> value)
		{

			TagNo = Data[i++];

			value = new List<Tag>();
			int Len = BuildPayloadLen();
			// The end position is fixed before the children are read, and children are built until
			// the cursor reaches it.
			int LastPos = i + Len;

			while (i < LastPos)
				value.Add(Build());
		}

	}

	public abstract class Tag : IFormattable
	{
		public const int TAG_INTEGER = 2;
		public const int TAG_STRING = 4;
		public const int TAG_NULL = 5;
		public const int TAG_OID = 6;
		/// <summary>
		/// 48 is the constructed SEQUENCE tag; 160 to 164 are the context-specific SNMP PDU tags.
		/// </summary>
		public const int TAG_SEQUENCE = 48;
		public const int TAG_IPADDR = 64;
		public const int TAG_INT_COUNTER = 65;
		public const int TAG_INT_GAUGE = 66;
		public const int TAG_INT_TIMETICKS = 67;
		public const int TAG_PDU_GET = 160;
		public const int TAG_PDU_NEXT = 161;
		public const int TAG_PDU_RESPONSE = 162;
		public const int TAG_PDU_SET = 163;
		public const int TAG_PDU_TRAP = 164;

		protected int TagNo;
		protected IMibNameResolver resolver;

		public abstract string Contents();

		public Tag(int tagno)
		{
			TagNo = tagno;
		}

		internal Tag(Builder B)
		{
			// TagNo is a placeholder here; the subclass constructor overwrites it through the out
			// parameter of its Build* call.
			TagNo = 0;
			resolver = B.Resolver;
		}

		public virtual string ToBytes()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append((char)TagNo);
			string payload = Contents();
			// Payloads shorter than 127 take one length byte. Longer ones, up to 65534, take 0x82
			// and two bytes, so 300 becomes 0x82 0x01 0x2C. Anything larger throws.
			if (payload.Length < 127)
				sb.Append((char)payload.Length);
			else if (payload.Length < 65535)
			{
				int len = payload.Length;
				sb.Append((char)0x82);
				sb.Append((char)((len >> 8) & 0xFF));
				sb.Append((char)(len & 0xFF));
			}
			else
				throw new Exception("Unsupported TagLen");
			sb.Append(payload);
			return sb.ToString();
		}

		public virtual string ToString(IMibNameResolver Resolver)
		{
			return ToString();
		}

		public override string ToString()
		{
			return ToString("G", null);
		}

		public virtual double ToValue()
		{
			return 0;
		}

		public IMibNameResolver Resolver
		{
			get { return resolver; }
			set { resolver = value; }
		}

		// IFormattable interface
		public virtual string ToString(string format, IFormatProvider formatProvider)
		{
			// A custom formatter from the provider gets the first chance. Without one, the base
			// class gives the type name for both "G" and "dump".
			if (formatProvider != null)
			{
				ICustomFormatter formatter = formatProvider.GetFormat(GetType()) as ICustomFormatter;
				if (formatter != null)
					return formatter.Format(format, this, formatProvider);
			}
			if (format == null) format = "G";
			switch (format)
			{
				case "G":
					break;
				case "dump":
					return GetType().Name;
			}
			return GetType().Name;
		}
	}

	public class TagOther : Tag
	{
		byte[] value;
		/// <summary>
		/// Keeps the payload verbatim and keeps the original TagNo, so ToBytes writes the unknown
		/// value back unchanged.
		/// </summary>
		internal TagOther(Builder B) : base(B) { B.BuildOther(out TagNo, out value); }

		public override string Contents()
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in value)
				sb.Append((char)b);
			return sb.ToString();
		}

		public byte[] Value
		{
			get { return value; }
			set { this.value = value; }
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
			switch (format)
			{
				case "G":
					break;
				case "dump":
					StringBuilder sb = new StringBuilder();
					sb.Append("OTHER:");
					sb.Append('"');
					foreach (byte eachbyte in value)
					{
						char c = (char)eachbyte;
						// Printable ASCII is copied as-is and other bytes become hex in brackets,
						// so 0x0A shows as [0A].
						if (c >= ' ' && c <= '~')
							sb.Append(c);
						else
						{
							sb.Append('[');
							sb.Append(String.Format("{0:X2}", (byte)c));
							sb.Append(']');
						}
					}
					sb.Append('"');
					return sb.ToString();
			}
			// "G" and any other format give an empty string for this type.
			return "";
		}
	}
	/// <summary>
	/// One class serves INTEGER, Counter, Gauge and TimeTicks; only TagNo tells them apart in dumps
	/// and in ToBytes.
	/// </summary>
	public class TagInteger : Tag
	{
		protected long value;

		public TagInteger(int TagNo, long value)
			: base(TagNo)
		{
			this.value = value;
		}

		public TagInteger(long value)
			: this(Tag.TAG_INTEGER, value)
		{
		}
		public TagInteger()
			: this(Tag.TAG_INTEGER, 0)
		{
		}

		internal TagInteger(Builder B)
			: base(B)
		{
			B.BuildInteger(out TagNo, out value);
		}

		public override string Contents()
		{
			StringBuilder Buffer = new StringBuilder();


			// Values from -127 to 127 fit in a single payload byte.
			if (value >= -0x7F && value <= 0x7F)
				Buffer.Append((char)value);
			else
			{
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				// Bytes are taken low first, then written high first. 300 gives 0x01 0x2C; the
				// loop stops once the rest is the sign of the last byte, so 200 gives 0x00 0xC8.
				for (long t = value; al.Count == 0 || t != (((char)al[al.Count - 1] & 0x80) != 0 ? -1 : 0); t >>= 8)
					al.Add((char)(t & 0xFF));
				for (int k = al.Count - 1; k >= 0; k--)
					Buffer.Append((char)al[k]);
			}

			return Buffer.ToString();
		}

		public long Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public override double ToValue()
		{
			return Value;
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
			switch (format)
			{
				case "G":
					break;
				case "dump":
					switch (TagNo)
					{
						case Tag.TAG_INTEGER:
							return "INT:" + value.ToString();
						case Tag.TAG_INT_COUNTER:
							return "COUNTER:" + value.ToString();
						case Tag.TAG_INT_GAUGE:
							return "GAUGE:" + value.ToString();
						case Tag.TAG_INT_TIMETICKS:
							return "TIMETICKS:" + value.ToString();
					}
					return value.ToString();
			}
			return value.ToString();
		}
	}

	/// <summary>
	/// Differs from TagInteger only for multi-byte values, which are always written with at least
	/// four bytes.
	/// </summary>
	public class TagIntegerHPTrapPort : TagInteger
	{
		public TagIntegerHPTrapPort(long value) :base(value)
		       {
		       }
		public override string Contents()
		{
			StringBuilder Buffer = new StringBuilder();


			if (value >= -0x7F && value <= 0x7F)
				Buffer.Append((char)value);
			else
			{
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				// The loop keeps adding bytes until four are taken and the remaining value is 0 or
				// -1. For example, 162 gives 0x00 0x00 0x00 0xA2, where TagInteger would give 0x00
				// 0xA2.
				for (long t = value; al.Count < 4 || (t != 0 && t != -1); t >>= 8)
					al.Add((char)(t & 0xFF));
				for (int k = al.Count - 1; k >= 0; k--)
					Buffer.Append((char)al[k]);
			}

			return Buffer.ToString();
		}
	}
	public class TagIpAddress : Tag
	{
		byte[] value = new byte[4];

		// set an ip address a.b.c.d
		public TagIpAddress(string address)
			: base(TAG_IPADDR)
		{
			// Only the first four dot-separated parts are read. Fewer parts, or a part outside 0
			// to 255, makes the parse throw.
			string[] ipSplit = address.Split('.');
			value[0] = byte.Parse(ipSplit[0]);
			value[1] = byte.Parse(ipSplit[1]);
			value[2] = byte.Parse(ipSplit[2]);
			value[3] = byte.Parse(ipSplit[3]);
		}

		internal TagIpAddress(Builder B)
			: base(B)
		{
			// The array length comes from the decoded payload length.
			B.BuildIpAddress(out TagNo, out value);
		}

		public override string Contents()
		{
			StringBuilder Buffer = new StringBuilder();

			// Always writes exactly four bytes, from indexes 0 to 3 of value.
			Buffer.Append((char)value[0]);
			Buffer.Append((char)value[1]);
			Buffer.Append((char)value[2]);
			Buffer.Append((char)value[3]);

			return Buffer.ToString();
		}

		public byte[] Value
		{
			get { return value; }
			set { this.value = value; }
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
			StringBuilder sb = new StringBuilder();
			switch (format)
			{
				case "G":
					break;
				case "dump":
					sb.Append("IP:");
					sb.Append(value[0]);
					sb.Append('.');
					sb.Append(value[1]);
					sb.Append('.');
					sb.Append(value[2]);
					sb.Append('.');
					sb.Append(value[3]);
					return sb.ToString();
			}
			// "G" and any format other than "dump" give plain dotted decimal without the "IP:"
			// prefix.
			sb.Append(value[0]);
			sb.Append('.');
			sb.Append(value[1]);
			sb.Append('.');
			sb.Append(value[2]);
			sb.Append('.');
			sb.Append(value[3]);
			return sb.ToString();
		}
	}

}

/*
 * Pairs one TagOid with one Tag value as a sequence-tagged binding. It is built either directly or
 * from a parsed two-element TagSequence, and it writes its contents as the OID's bytes followed by
 * the value's bytes.
 */
using System;

namespace DalleVo.Snmp
{
	/// <summary>
	/// A variable binding: SEQUENCE { name OID, value }.
	/// </summary>
	public class TagVarBind : Tag
	{
		TagOid id;
		Tag value;

		public TagVarBind(TagOid id, Tag value)
			: base(TAG_SEQUENCE)
		{
			this.id = id;
			this.value = value;
		}

		internal TagVarBind(TagSequence seq)
			: base(TAG_SEQUENCE)
		{
			// A parsed sequence must hold exactly two elements with a TagOid first. Any other
			// shape, an empty one included, throws FormatException.
			if (seq.value.Count != 2 || !(seq.value[0] is TagOid))
				throw new FormatException("Invalid variable binding");
			id = (TagOid)seq.value[0];
			value = seq.value[1];
			resolver = seq.Resolver;
		}

		public TagOid Id
		{
			get { return id; }
		}

		public Tag Value
		{
			get { return value; }
		}

		public override string Contents()
		{
			return id.ToBytes() + value.ToBytes();
		}

		public override string ToString(IMibNameResolver Resolver)
		{
			return id.ToString(Resolver) + "=" + value.ToString(Resolver);
		}

		// IFormattable interface: "oid=value"
		public override string ToString(string format, IFormatProvider formatProvider)
		{
			if (formatProvider != null)
			{
				ICustomFormatter formatter = formatProvider.GetFormat(GetType()) as ICustomFormatter;
				if (formatter != null)
					return formatter.Format(format, this, formatProvider);
			}
			// With no custom formatter, both sides are formatted with the same format string and
			// joined by an equals sign.
			return id.ToString(format, null) + "=" + value.ToString(format, null);
		}
	}
}

/*
 * Keeps an ordered list of TagVarBind entries, filled by Add or from a parsed TagSequence. Its
 * contents are each binding's bytes written in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DalleVo.Snmp
{
	/// <summary>
	/// The variable bindings of a PDU or trap: SEQUENCE OF TagVarBind.
	/// </summary>
	public class TagVarBinds : Tag, IEnumerable
	{
		List<TagVarBind> value = new List<TagVarBind>();

		public TagVarBinds()
			: base(TAG_SEQUENCE)
		{
		}

		internal TagVarBinds(TagSequence seq)
			: base(TAG_SEQUENCE)
		{
			resolver = seq.Resolver;
			// Every element must itself be a sequence. The first one that is not throws
			// FormatException, so the constructor never hands out a partly filled list.
			foreach (Tag t in seq.value)
			{
				TagSequence vb = t as TagSequence;
				if (vb == null)
					throw new FormatException("Invalid variable binding");
				value.Add(new TagVarBind(vb));
			}
		}

		public void Add(TagVarBind bind)
		{
			value.Add(bind);
		}

		public TagVarBind this[int index]
		{
			get { return value[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return value.GetEnumerator();
		}

		public override string Contents()
		{
			StringBuilder Buffer = new StringBuilder();
			foreach (TagVarBind vb in value)
				Buffer.Append(vb.ToBytes());
			return Buffer.ToString();
		}

		// IFormattable interface: "oid=value; oid=value"
		public override string ToString(string format, IFormatProvider formatProvider)
		{
			if (formatProvider != null)
			{
				ICustomFormatter formatter = formatProvider.GetFormat(GetType()) as ICustomFormatter;
				if (formatter != null)
					return formatter.Format(format, this, formatProvider);
			}
			// An empty list formats as an empty string, because string.Join over no items returns
			// one.
			return string.Join("; ", value.ConvertAll(vb => vb.ToString(format, null)));
		}
	}
}

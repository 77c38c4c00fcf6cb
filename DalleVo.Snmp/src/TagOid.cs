using System;
using System.Text;

namespace DalleVo.Snmp
{
	public class TagOid : Tag
	{
		internal uint[] value;

		// a dotted OID such as "1.3.6.1.2.1.1.5.0"
		public TagOid(string oid)
			: this(oid, null)
		{
		}

		/// <summary>
		/// With a resolver the text may start with a name ("hp.2.4"); without one it must be dotted
		/// numbers, and a leading dot is allowed.
		/// </summary>
		public TagOid(string oid, IMibNameResolver resolver)
			: base(TAG_OID)
		{
			this.resolver = resolver;
			if (resolver != null)
				value = resolver.Parse(oid);
			else
			{
				string[] arcs = oid.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
				value = new uint[arcs.Length];
				for (int k = 0; k < arcs.Length; k++)
					value[k] = uint.Parse(arcs[k]);
			}
		}

		internal TagOid(Builder B)
			: base(B)
		{
			B.BuildOid(out TagNo, out value);
		}

		/// <summary>
		/// The first two arcs go in one byte as 40*X+Y, as Builder.BuildOid reads them; each later
		/// arc is base-128, high part first, with the top bit set on every byte but its last, so
		/// 128 gives 0x81 0x00.
		/// </summary>
		public override string Contents()
		{
			StringBuilder Buffer = new StringBuilder();

			if (value.Length > 0)
				Buffer.Append((char)(40 * value[0] + (value.Length > 1 ? value[1] : 0)));
			for (int k = 2; k < value.Length; k++)
			{
				uint arc = value[k];
				int shift = 28;
				while (shift > 0 && (arc >> shift) == 0)
					shift -= 7;
				for (; shift > 0; shift -= 7)
					Buffer.Append((char)(0x80 | ((arc >> shift) & 0x7F)));
				Buffer.Append((char)(arc & 0x7F));
			}
			return Buffer.ToString();
		}

		// The resolver's names, e.g. from MibTree.ToName; dotted numbers without a resolver.
		public override string ToString(IMibNameResolver Resolver)
		{
			if (Resolver == null)
				return ToString();
			return Resolver.ToName(value);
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
			string dotted = string.Join(".", Array.ConvertAll(value, arc => arc.ToString()));
			switch (format)
			{
				case "G":
					break;
				case "dump":
					return "OID:" + dotted;
			}
			return dotted;
		}
	}
}

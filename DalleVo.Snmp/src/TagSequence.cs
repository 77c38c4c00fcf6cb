using System;
using System.Collections.Generic;
using System.Text;

namespace DalleVo.Snmp
{
	/// <summary>
	/// A SEQUENCE of tags; Builder reads every child, so the whole message comes in as nested
	/// sequences.
	/// </summary>
	public class TagSequence : Tag
	{
		internal List<Tag> value;

		internal TagSequence(List<Tag> value)
			: base(TAG_SEQUENCE)
		{
			this.value = value;
		}

		internal TagSequence(Builder B)
			: base(B)
		{
			B.BuildSequence(out TagNo, out value);
		}

		public override string Contents()
		{
			StringBuilder Buffer = new StringBuilder();
			foreach (Tag t in value)
				Buffer.Append(t.ToBytes());
			return Buffer.ToString();
		}
	}
}

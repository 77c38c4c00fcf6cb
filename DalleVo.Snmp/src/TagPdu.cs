using System;
using System.Collections.Generic;
using System.Threading;

namespace DalleVo.Snmp
{
	/// <summary>
	/// A Get (160), GetNext (161), Response (162) or Set (163) PDU: { request-id, error-status,
	/// error-index, SEQUENCE of varbinds }.
	/// </summary>
	public class TagPdu : Tag
	{
		static int LastRequestId = 0;

		TagInteger requestId;
		TagInteger errorStatus;
		TagInteger errorIndex;
		TagVarBinds varBinds;

		// A request; each gets the next request-id, error-status and error-index are 0.
		public TagPdu(int TagNo, TagVarBinds varBinds)
			: base(TagNo)
		{
			requestId = new TagInteger(Interlocked.Increment(ref LastRequestId));
			errorStatus = new TagInteger(0);
			errorIndex = new TagInteger(0);
			this.varBinds = varBinds;
		}

		internal TagPdu(Builder B)
			: base(B)
		{
			List<Tag> parts;
			B.BuildSequence(out TagNo, out parts);
			if (parts.Count != 4 || !(parts[3] is TagSequence))
				throw new FormatException("Invalid PDU");
			requestId = parts[0] as TagInteger;
			errorStatus = parts[1] as TagInteger;
			errorIndex = parts[2] as TagInteger;
			if (requestId == null || errorStatus == null || errorIndex == null)
				throw new FormatException("Invalid PDU");
			varBinds = new TagVarBinds((TagSequence)parts[3]);
		}

		// Numbers a request; a reply carries the number of the request it answers.
		public long RequestId
		{
			get { return requestId.Value; }
		}

		// 0 noError, 1 tooBig, 2 noSuchName, 3 badValue, 4 readOnly, 5 genErr
		public TagInteger ErrorStatus
		{
			get { return errorStatus; }
		}

		public TagVarBinds VarBinds
		{
			get { return varBinds; }
		}

		public override string Contents()
		{
			return requestId.ToBytes() + errorStatus.ToBytes() + errorIndex.ToBytes() + varBinds.ToBytes();
		}
	}
}

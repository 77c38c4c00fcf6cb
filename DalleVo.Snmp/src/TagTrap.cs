/*
 * Reads an SNMP v1 trap from a Builder: BuildSequence gives the six children, the constructor
 * checks their count and types, and the last child, a SEQUENCE, becomes the varbinds. Contents
 * writes the children back in the same order, which SnmpMessage.Encode uses when a message has no
 * PDU.
 */
using System;
using System.Collections.Generic;

namespace DalleVo.Snmp
{
	/// <summary>
	/// An SNMP v1 Trap-PDU (164): { enterprise OID, agent address, generic-trap, specific-trap,
	/// time-stamp, varbinds }.
	/// </summary>
	public class TagTrap : Tag
	{
		TagOid enterPrise;
		TagIpAddress agentAddress;
		TagInteger genericTrap;
		TagInteger specificTrap;
		TagInteger timeStamp;
		TagVarBinds varBinds;

		internal TagTrap(Builder B)
			: base(B)
		{
			List<Tag> parts;
			B.BuildSequence(out TagNo, out parts);
			// Anything other than six parts, or a last part that is not a SEQUENCE, throws
			// FormatException.
			if (parts.Count != 6 || !(parts[5] is TagSequence))
				throw new FormatException("Invalid Trap PDU");
			enterPrise = parts[0] as TagOid;
			agentAddress = parts[1] as TagIpAddress;
			genericTrap = parts[2] as TagInteger;
			specificTrap = parts[3] as TagInteger;
			timeStamp = parts[4] as TagInteger;
			// A part of the wrong type gives a null field through "as", so this single check
			// rejects every mismatch.
			if (enterPrise == null || agentAddress == null || genericTrap == null || specificTrap == null || timeStamp == null)
				throw new FormatException("Invalid Trap PDU");
			varBinds = new TagVarBinds((TagSequence)parts[5]);
		}

		public TagOid EnterPrise
		{
			get { return enterPrise; }
		}

		public TagIpAddress AgentAddress
		{
			get { return agentAddress; }
		}

		// 0 coldStart, 1 warmStart, 2 linkDown, 3 linkUp, 4 authenticationFailure,
		// 5 egpNeighborLoss, 6 enterpriseSpecific (then SpecificTrap tells which)
		public long GenericTrap
		{
			get { return genericTrap.Value; }
		}

		public TagInteger SpecificTrap
		{
			get { return specificTrap; }
		}

		// TimeTicks (hundredths of a second) since the agent started
		public TagInteger TimeStamp
		{
			get { return timeStamp; }
		}

		public TagVarBinds VarBinds
		{
			get { return varBinds; }
		}

		public override string Contents()
		{
			// The children's encodings are joined in the order they were read, so a decoded trap
			// re-encodes field by field.
			return enterPrise.ToBytes() + agentAddress.ToBytes() + genericTrap.ToBytes() + specificTrap.ToBytes()
				+ timeStamp.ToBytes() + varBinds.ToBytes();
		}
	}
}

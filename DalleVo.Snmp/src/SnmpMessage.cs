using System;
using System.Collections.Generic;

namespace DalleVo.Snmp
{
	/// <summary>
	/// An SNMP v1 message: SEQUENCE { version 0, community, PDU or Trap-PDU }.
	/// Encode builds the packet bytes to send; Decode parses a received packet.
	/// </summary>
	public class SnmpMessage
	{
		TagInteger version;
		TagString community;
		TagPdu pdu;
		TagTrap trap;

		SnmpMessage()
		{
		}

		// A null community is "public", as Session.GetFast2 sends it.
		SnmpMessage(int PduTag, TagVarBinds binds, string community, IMibNameResolver resolver)
		{
			version = new TagInteger(0);
			this.community = new TagString(community ?? "public", false);
			pdu = new TagPdu(PduTag, binds);
			pdu.Resolver = resolver;
		}

		// Each OID bound to NULL, as a Get or GetNext asks for it.
		static TagVarBinds NullBinds(List<TagOid> oids)
		{
			TagVarBinds binds = new TagVarBinds();
			foreach (TagOid oid in oids)
				binds.Add(new TagVarBind(oid, new TagNull()));
			return binds;
		}

		public static SnmpMessage Get(TagOid oid, string community, IMibNameResolver resolver)
		{
			return Get(new List<TagOid> { oid }, community, resolver);
		}

		public static SnmpMessage Get(List<TagOid> oids, string community, IMibNameResolver resolver)
		{
			return new SnmpMessage(Tag.TAG_PDU_GET, NullBinds(oids), community, resolver);
		}

		public static SnmpMessage Get(TagVarBinds binds, string community)
		{
			return new SnmpMessage(Tag.TAG_PDU_GET, binds, community, null);
		}

		public static SnmpMessage GetNext(TagOid oid, string community, IMibNameResolver resolver)
		{
			return GetNext(new List<TagOid> { oid }, community, resolver);
		}

		public static SnmpMessage GetNext(List<TagOid> oids, string community, IMibNameResolver resolver)
		{
			return new SnmpMessage(Tag.TAG_PDU_NEXT, NullBinds(oids), community, resolver);
		}

		public static SnmpMessage Set(TagVarBinds binds, string community)
		{
			return new SnmpMessage(Tag.TAG_PDU_SET, binds, community, null);
		}

		public static SnmpMessage Set(TagOid oid, Tag value, string community)
		{
			TagVarBinds binds = new TagVarBinds();
			binds.Add(new TagVarBind(oid, value));
			return Set(binds, community);
		}

		/// <summary>
		/// Parses a received packet; bytes after the message (the rest of a receive buffer) are
		/// ignored. A packet that is not a v1 message throws FormatException.
		/// </summary>
		public static SnmpMessage Decode(byte[] packet, IMibNameResolver resolver, bool useHpEncoding)
		{
			if (packet.Length == 0 || packet[0] != Tag.TAG_SEQUENCE)
				throw new FormatException("Not an SNMP message");
			TagSequence message = new TagSequence(new Builder(packet, resolver, useHpEncoding));
			SnmpMessage m = new SnmpMessage();
			if (message.value.Count != 3)
				throw new FormatException("Not an SNMP message");
			m.version = message.value[0] as TagInteger;
			m.community = message.value[1] as TagString;
			m.pdu = message.value[2] as TagPdu;
			m.trap = message.value[2] as TagTrap;
			if (m.version == null || m.community == null || (m.pdu == null && m.trap == null))
				throw new FormatException("Not an SNMP message");
			return m;
		}

		// The packet: ToBytes gives one char a byte.
		public byte[] Encode()
		{
			Tag body = pdu != null ? (Tag)pdu : trap;
			string bytes = new TagSequence(new List<Tag> { version, community, body }).ToBytes();
			byte[] packet = new byte[bytes.Length];
			for (int k = 0; k < bytes.Length; k++)
				packet[k] = (byte)bytes[k];
			return packet;
		}

		// null in a trap message
		public TagPdu Pdu
		{
			get { return pdu; }
		}

		public TagString Community
		{
			get { return community; }
		}

		// null unless the message carries a v1 trap
		public TagTrap Trap
		{
			get { return trap; }
		}
	}
}

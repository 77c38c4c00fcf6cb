/*
 * Wraps one received SNMP packet. The constructor keeps a copy of the bytes and the sender's
 * address. The packet is decoded on first use of Message and then cached. The accessors read the
 * first variable binding, the community, the request id or the trap. Only error and Valid catch
 * decode failures; the other members let them escape.
 */
using System;
using System.Collections;
using System.Net;
using System.Text;
using DalleVo.Net;

namespace DalleVo.Snmp
{
    public class Reply : IEnumerable
    {
        Ip ip;
        byte[] Packet;
        IMibNameResolver resolver;
        SnmpMessage message;
        bool UseHpEncoding;

        public Reply(EndPoint Remote, byte[] Packet, IMibNameResolver resolver, bool UseHpEncoding)
        {
            ip = new Ip(Remote.ToString().Split(':')[0]);
            // A copy, so later writes to the caller's buffer do not change this reply.
            this.Packet = (byte[])Packet.Clone();
            this.resolver = resolver;
            this.UseHpEncoding = UseHpEncoding;
        }
        SnmpMessage Message
        {
            get
            {
                // The result is cached only after a successful Decode. A FormatException leaves
                // message null, so every later access decodes again and throws again.
                if (message == null)
                {
                    message = SnmpMessage.Decode(this.Packet, this.resolver, this.UseHpEncoding);
                }
                return message;
            }
        }

        TagVarBind VarBind
        {
            get
            {
                // Only the first binding. GetEnumerator walks all of them.
                return this.Message.Pdu.VarBinds[0];
            }
        }

        public string Community
        {
            get
            {
                return this.Message.Community.ToString();
            }
        }
        public string IntOid
        {
            get
            {
                return this.VarBind.Id.ToString();
            }
        }
        /// <summary>
        /// Unlike IntOid, this uses the resolver to give the readable name.
        /// </summary>
        public string Oid
        {
            get
            {
                return this.VarBind.Id.ToString(resolver);
            }
        }
        public string Value
        {
            get
            {
                return this.VarBind.Value.ToString(resolver);
            }
        }
        public string RawValue
        {
            get
            {
                return this.VarBind.Value.ToString();
            }
        }
        // The request id of the request this reply answers.
        public long RequestId
        {
            get
            {
                return this.Message.Pdu.RequestId;
            }
        }
        public System.Net.IPAddress Address
        {
            get
            {
                return ip.Address;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(this.ip.ToString()).Append(" ");
            sb.Append("OID(").Append(this.Oid).Append(")=").Append(this.Value);
            return sb.ToString();
        }

        public long error()
        {
            try
            {
                return this.Message.Pdu.ErrorStatus.Value;
            }
            catch (Exception)
            {
            }
            // Reached when decoding throws or the message carries a trap, whose Pdu is null.
            return 1;
        }

        public bool Valid()
        {
            try
            {
                // A trap message decodes without a Pdu, so it counts as not valid here.
                if (this.Message.Pdu == null)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public TagTrap Trap
        {
            get
            {
                return this.Message.Trap;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.Message.Pdu.VarBinds.GetEnumerator();
        }
    }
}

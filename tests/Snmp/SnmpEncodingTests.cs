/*
 * Pins the BER encoding of tag values byte for byte and checks each one through a full round trip.
 * RoundTrip wraps a value in a Set message, encodes it, decodes the bytes as a received packet and
 * returns the varbind's value. Hex turns the one-char-per-byte string that ToBytes returns into
 * uppercase hex for comparison.
 */
using System;
using System.Linq;
using System.Net;
using DalleVo.Snmp;
using Xunit;

namespace JetAdvice.Tests.Snmp
{
    public class SnmpEncodingTests
    {
        static string Hex(string bytes) { return string.Concat(bytes.Select(c => ((byte)c).ToString("X2"))); }

        // a Set message carrying the value, as sent, then parsed back as a received packet
        static Tag RoundTrip(Tag value, bool useHpEncoding = true)
        {
            byte[] packet = SnmpMessage.Set(new TagOid("1.3.6.1.2.1.1.7.0"), value, "public").Encode();
            SnmpMessage m = SnmpMessage.Decode(packet, null, useHpEncoding);
            Assert.Equal("public", m.Community.ToString());
            Assert.Equal("1.3.6.1.2.1.1.7.0", m.Pdu.VarBinds[0].Id.ToString());
            return m.Pdu.VarBinds[0].Value;
        }

        /// <summary>
        /// Values use two's complement in the fewest bytes. 128 needs 00 80, because 80 alone reads
        /// as -128, and -200 is FF 38. 3000000000 is B2 D0 5E 00, whose top bit forces a leading 00
        /// and a length of five.
        /// </summary>
        [Theory]
        [InlineData(-1L, "0201FF")]
        [InlineData(-128L, "020180")]
        [InlineData(128L, "02020080")]
        [InlineData(-200L, "0202FF38")]
        [InlineData(300L, "0202012C")]
        [InlineData(3000000000L, "020500B2D05E00")]
        public void IntegersAreTwosComplementBothWays(long value, string hex)
        {
            Assert.Equal(hex, Hex(new TagInteger(value).ToBytes()));
            Assert.Equal(value, ((TagInteger)RoundTrip(new TagInteger(value))).Value);
        }

        [Fact]
        public void HpTrapPortIntegerAlwaysTakesFourBytes()
        {
            // Port 162 keeps four value bytes instead of the two that 00 A2 would take. The
            // same-named type in the other namespace uses the short form for 5, so that type uses
            // the fixed width only for some values.
            Assert.Equal("0204000000A2", Hex(new TagIntegerHPTrapPort(162).ToBytes()));
            Assert.Equal("0204000000A2", Hex(new WELTERIX.SNMP.TagIntegerHPTrapPort(162).ToBytes()));
            Assert.Equal("020105", Hex(new WELTERIX.SNMP.TagIntegerHPTrapPort(5).ToBytes()));
            Assert.Equal(162, ((TagInteger)RoundTrip(new TagIntegerHPTrapPort(162))).Value);
        }

        [Theory]
        [InlineData(126, "047E")]
        [InlineData(127, "0482007F")]
        [InlineData(300, "0482012C")]
        public void LongStringsTakeTheLongLengthForm(int length, string header)
        {
            string text = new string('x', length);
            Assert.StartsWith(header, Hex(new TagString(text, true).ToBytes()));
            Assert.Equal(text, RoundTrip(new TagString(text, true)).ToString());
        }

        [Fact]
        public void OidArcsAreBase128()
        {
            var oid = new TagOid("1.3.6.1.4.1.18334.1.128");
            // The first two arcs join as 40*1+3, giving 2B. 18334 becomes 81 8F 1E (1, 15 and 30
            // in base 128, with the high bit set on all but the last byte), and 128 becomes 81 00.
            Assert.Equal("060B2B06010401818F1E018100", Hex(oid.ToBytes()));
            Assert.Equal("1.3.6.1.4.1.18334.1.128", RoundTrip(oid).ToString());
        }

        [Fact]
        public void IpAddressTagsCarryFourRawBytes()
        {
            Assert.Equal("40040A010203", Hex(new TagIpAddress("10.1.2.3").ToBytes()));
            Assert.Equal("40040A010203", Hex(new WELTERIX.SNMP.TagIpAddress("10.1.2.3").ToBytes()));
            Tag ip = RoundTrip(new TagIpAddress("10.1.2.3"));
            Assert.Equal("10.1.2.3", ip.ToString());
            Assert.Equal("IP:10.1.2.3", ip.ToString("dump", null));
        }

        [Fact]
        public void HpEncodingDropsTheSymbolSetCode()
        {
            var hp = new TagString("\x01\x15" + "CNB123", true);
            Assert.Equal("CNB123", RoundTrip(hp, true).ToString());
            Assert.Equal("\x01\x15" + "CNB123", RoundTrip(hp, false).ToString());
        }

        [Fact]
        public void LengthPastThePacketThrowsFormatException()
        {
            byte[] packet = SnmpMessage.Get(new TagOid("1.3.6.1.2.1.1.1.0"), "public", null).Encode();
            byte[] cut = packet.Take(packet.Length - 1).ToArray();
            Assert.Throws<FormatException>(() => SnmpMessage.Decode(cut, null, true));
            // 0x85 announces five length bytes, 0 0 0 0 9, which give a length of 9 with no
            // content bytes left.
            Assert.Throws<FormatException>(() => SnmpMessage.Decode(new byte[] { 0x30, 0x85, 0, 0, 0, 0, 9 }, null, true));
            // A Reply built from the same cut bytes does not throw; instead it reports itself
            // invalid with error 1.
            var reply = new Reply(new IPEndPoint(IPAddress.Loopback, 161), cut, null, true);
            Assert.False(reply.Valid());
            Assert.Equal(1, reply.error());
        }
    }
}

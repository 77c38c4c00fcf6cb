/*
 * Tests the Ip value type and IpRange. Ip converts between dotted text and a 32-bit number, builds
 * a zero-padded sort form, compares, and increments with carry. IpRange is built from an address
 * with a prefix length or from two addresses. It leaves out network and broadcast addresses,
 * counts, indexes, enumerates and tests membership.
 */
using System;
using System.Collections.Generic;
using DalleVo.Net;
using Xunit;

namespace JetAdvice.Tests.Net
{
    public class IpTests
    {
        [Fact]
        public void IpFromTextAndNumber()
        {
            var ip = new Ip(" 10.1.2.3 ");
            Assert.Equal(0x0A010203u, (uint)ip);
            Assert.Equal("10.1.2.3", new Ip(0x0A010203u).ToString());
            // Each octet is padded to three digits, so string order matches numeric order.
            Assert.Equal("010.001.002.003", ip.ToSortIP());
            Assert.Equal("001.020.003.004", Ip.ToSortIP("1.20.3.4"));
            Assert.True(new Ip("10.0.0.9") < new Ip("10.0.1.1"));
            Assert.True(new Ip("200.0.0.1") > new Ip("100.0.0.1"));
            // next++ changes only next, so ip still reads 10.1.2.3.
            var next = ip;
            next++;
            Assert.Equal("10.1.2.4", next.ToString());
            Assert.Equal("10.1.2.3", ip.ToString());
            var wrap = new Ip("10.0.0.255");
            wrap++;
            Assert.Equal("10.0.1.0", wrap.ToString());
        }

        [Fact]
        public void RangeFromMaskSkipsNetworkAndBroadcast()
        {
            var r = new IpRange("192.168.5.0", 24);
            // A /24 has 256 addresses; leaving out the network and broadcast addresses gives 254.
            Assert.Equal(254u, r.Count);
            Assert.Equal("192.168.5.1", r[0].ToString());
            Assert.Equal("192.168.5.1-192.168.5.254", r.ToString());
            var all = new List<string>();
            foreach (Ip ip in r) all.Add(ip.ToString());
            Assert.Equal(254, all.Count);
            Assert.Equal("192.168.5.254", all[253]);
            // The network address is expected to be contained even though it is not enumerated.
            Assert.True(r.Contains("192.168.5.0"));
            Assert.False(r.Contains("192.168.6.1"));
            var wide = new IpRange("10.1.77.9", 16);
            // The range starts at the given address, not at the network start. The count is (255 −
            // 77) × 256 + (254 − 9) + 1 = 45814.
            Assert.Equal("10.1.77.9-10.1.255.254", wide.ToString());
            Assert.Equal(45814u, wide.Count);
        }

        [Fact]
        public void RangeFromTwoAddresses()
        {
            IpRange r;
            Assert.True(IpRange.TryParse("10.0.0.0-10.0.0.255", out r));
            // The network and broadcast end points are dropped from a parsed range as well.
            Assert.Equal("10.0.0.1-10.0.0.254", r.ToString());
            Assert.True(IpRange.TryParse("10.0.0.20-10.0.0.30", out r));
            // From 20 to 30 inclusive is 11 addresses, and index 10 is the last one.
            Assert.Equal(11u, r.Count);
            Assert.Equal("10.0.0.30", r[10].ToString());
            Assert.False(r.Contains("10.0.0.19"));
            Assert.True(r.Contains("10.0.0.30"));
            Assert.False(r.Contains("10.0.0.31"));
        }

        [Theory]
        [InlineData("10.0.0.9", "10.0.0.1", "From > To")]
        [InlineData("10.0.0.1", "10.0.1.1", "Not the same subnet mask")]
        public void BadRangeThrows(string from, string to, string message)
        {
            // The constructor throws ArgumentException with these exact messages: From greater
            // than To, or ends in different /24 subnets.
            Assert.Equal(message, Assert.Throws<ArgumentException>(() => new IpRange(from, to, 24)).Message);
            IpRange r;
            Assert.False(IpRange.TryParse(from + "-" + to, out r));
            // A failed parse returns false and leaves the out value null.
            Assert.Null(r);
        }
    }
}

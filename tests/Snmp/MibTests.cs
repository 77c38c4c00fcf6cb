/*
 * Tests the MIB helpers. It finds the enterprise number of an OID, loads a MibTree from
 * mibtree.txt in the working folder, and uses it to parse names, print names and test ignored
 * subtrees. It also checks that an OidTable numbers every node it adds and can be rebuilt from its
 * DataTable with the same numbers.
 */
using System;
using System.Data;
using System.IO;
using DalleVo.Snmp;
using Xunit;

namespace JetAdvice.Tests.Snmp
{
    public class MibTests
    {
        /// <summary>
        /// The number is the arc right after 1.3.6.1.4.1. An OID outside that subtree gives UNKNOWN
        /// and 0.
        /// </summary>
        [Theory]
        [InlineData("1.3.6.1.4.1.11.2.3.9.1", MIB.ENTERPRISE.HP, 11)]
        [InlineData("1.3.6.1.4.1.236.11.5.1", MIB.ENTERPRISE.SAMSUMG, 236)]
        [InlineData("1.3.6.1.4.1.2385.3.1", MIB.ENTERPRISE.E_2385, 2385)]
        [InlineData("1.3.6.1.4.1.23.1", MIB.ENTERPRISE.NOVELL, 23)]
        [InlineData("1.3.6.1.2.1.1", MIB.ENTERPRISE.UNKNOWN, 0)]
        public void EnterpriseOfAnOid(string oid, MIB.ENTERPRISE vendor, int number)
        {
            Assert.Equal(vendor, MIB.FindEnterprise(oid));
            Assert.Equal(number, MIB.GetEnterprise(oid));
        }

        [Fact]
        public void MibTreeLoadsMibtreeTxtFromTheWorkingFolder()
        {
            // Each line holds a name, an OID that may start with an earlier name, and a third
            // number. The file also has a comment line, a blank line, a "*" line and a line
            // without its third field. The test expects "late", listed after that line, to be
            // unknown to the tree.
            File.WriteAllText("mibtree.txt",
                "# name oid absolute\n" +
                "iso 1 0\n" +
                "*\t1.3.6.1.2 0\n" +
                "internet 1.3.6.1 0\n" +
                "system 1.3.6.1.2.1.1 0\n" +
                "ip 1.3.6.1.2.1.4 0\n" +
                "\n" +
                "hp 1.3.6.1.4.1.11 1\n" +
                "hpdev hp.2.3 0\n" +
                "broken 1.3.6.1.9\n" +
                "late 1.3.6.1.8 0\n");
            MibTree tree;
            // The tree reads the file in its constructor. The file is deleted in finally even if
            // loading throws, so it never outlives this test.
            try { tree = new MibTree(); }
            finally { File.Delete("mibtree.txt"); }

            // hpdev is hp.2.3, and hp is 1.3.6.1.4.1.11, so hpdev.9 expands to ten arcs.
            Assert.Equal(new uint[] { 1, 3, 6, 1, 4, 1, 11, 2, 3, 9 }, tree.Parse("hpdev.9"));
            // Each arc that has a name is written as name(arc).
            Assert.Equal("iso(1).3.6.internet(1).2.1.system(1).5.0", tree.ToName(tree.Parse("system.5.0")));
            Assert.Equal("hp.2.hpdev(3).9", new TagOid("1.3.6.1.4.1.11.2.3.9").ToString(tree));
            Assert.True(tree.Ignore("1.3.6.1.2.1.4.20.1.1"));
            // The test expects the ip subtree and hp.2.4 to be ignored, but not hpdev.
            Assert.True(tree.Ignore("hp.2.4.1.0"));
            Assert.False(tree.Ignore("hpdev.9"));
            Assert.Throws<Exception>(() => tree.Parse("late.1"));
            // A name is accepted only at the start of an OID.
            Assert.Throws<Exception>(() => tree.Parse("1.internet"));
        }

        [Fact]
        public void OidTableNumbersItsNodesAndIsRebuiltFromItsTable()
        {
            var t = new OidTable();
            t.Add("1.3.6.1", "internet");
            t.Add("internet.4.1.11", "hp");
            t.Add("hp.2");
            DataTable dt = t.getOids();
            Assert.Equal(8, dt.Rows.Count);
            int hp = t.FindOidID("hp");
            Assert.Equal(7, hp);
            Assert.Equal("1.3.6.1.4.1.11", t.FindOidStr(hp));
            Assert.Equal(0, t.FindOidID("nothing.1"));

            // A table built from getOids keeps the same numbers.
            var rebuilt = new OidTable(dt);
            Assert.Equal("1.3.6.1.4.1.11.2", rebuilt.FindOidStr(8));
            Assert.Equal(hp, rebuilt.FindOidID("1.3.6.1.4.1.11"));
        }
    }
}

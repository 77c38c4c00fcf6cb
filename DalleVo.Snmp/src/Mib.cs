/*
 * Defines SNMP object identifiers as dotted strings and sorts device identifiers into enterprise
 * numbers by prefix. MibTree builds a tree of numeric arcs from a mibtree.txt file in the working
 * directory, where each line gives a name, an OID and an absolute flag. It parses dotted OIDs that
 * may start with a known name into uint arrays, renders arc arrays back into names, and reports
 * whether an OID lies under a subtree marked as ignored. While loading, it also feeds every entry
 * to an OidTable, a second int-keyed tree that can be flattened into a DataTable with sequential
 * IDs and rebuilt from one. Names must be defined before later entries use them as prefixes, and
 * OidTable IDs are only meaningful after getOids or the DataTable constructor has set them.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;
using System.IO;
using DalleVo.Net;

namespace DalleVo.Snmp
{
    public class Class1
    {
        public Class1()
        {
        }
    }
    /// <summary>
    /// Static holder of OID string constants, the enterprise classifier and a cache of shared
    /// TagOid objects.
    /// </summary>
    public class MIB
    {
 
        /// <summary>
        /// Each value equals the arc that follows 1.3.6.1.4.1 for that vendor branch. UNKNOWN is 0,
        /// which is also what GetEnterprise returns for non-enterprise OIDs, so its int result can
        /// be cast to this enum.
        /// </summary>
        public enum ENTERPRISE
        {
            UNKNOWN = 0,
            /*
internet.private.enterprises.11           # Hewlett-Packard
internet.private.enterprises.23           # Novell
internet.private.enterprises.236          # Samsung
internet.private.enterprises.253          # XEROX
internet.private.enterprises.311          # Microsoft
internet.private.enterprises.367          # Ricoh
internet.private.enterprises.641          # Lexmark
internet.private.enterprises.1347         # KYOCERA
internet.private.enterprises.1536         # Lexmark (old)
internet.private.enterprises.1602         # CANON
internet.private.enterprises.2001         # Oki
internet.private.enterprises.2385         # Dell
internet.private.enterprises.18334        #  Konica
            */
            HP = 11,
            NOVELL = 23,
            XEROX = 253,
            SAMSUMG = 236,
            MICROSOFT = 311,
            RICOH = 367,
            LEXMARK = 641,
            KYOCERA = 1347,
            E_1536 = 1536,
            CANON = 1602,
            OKI = 2001,
            E_2385 = 2385,//Dell
            KONICA = 18334
        }

        /// <summary>
        /// Shared by every caller for the life of the process and never cleared, so each key maps
        /// to the first TagOid built for it.
        /// </summary>
        private static Dictionary<string, TagOid> Cache = new Dictionary<string, TagOid>();

        /// <summary>
        /// Only the key identifies an entry, and Value is used only on the first call for that key.
        /// A later call with the same key and a different value still returns the first object.
        /// </summary>
        private static TagOid GetTagOid(string Key, string Value)
        {
            if (Cache.ContainsKey(Key))
            {
                return Cache[Key];
            }
            TagOid tag = new TagOid(Value);
            Cache.Add(Key, tag);
            return tag;
        }

        /// <summary>
        /// Builds the TagOid for hrDeviceType on first read, and every later read returns that same
        /// instance from Cache.
        /// </summary>
        public static TagOid _hrDeviceType
        {
            get
            {
                return GetTagOid("hrDeviceType", hrDeviceType);
            }
        }
        /// <summary>
        /// Lazily shared like _hrDeviceType, keyed by "hp_model_number".
        /// </summary>
        public static TagOid _hp_model_number
        {
            get
            {
                return GetTagOid("hp_model_number", hp_model_number);
            }
        }

        /// <summary>
        /// The checks are plain string prefix tests without a trailing dot, so their order matters:
        /// Novell (23) comes last, after Samsung (236) and Dell (2385), which start with its
        /// number. An unlisted number that begins with a listed one, such as 1100 with HP's 11,
        /// still matches that vendor. Reordering or adding entries changes which vendor wins.
        /// </summary>
        public static ENTERPRISE FindEnterprise(string value)
        {
            if (value.StartsWith(enterprise_hp))
            {
                return ENTERPRISE.HP; 
            }
            if (value.StartsWith(enterprise_xerox))
            {
                return ENTERPRISE.XEROX;
            }
            if (value.StartsWith(enterprise_microsoft))
            {
                return ENTERPRISE.MICROSOFT;
            }
            if (value.StartsWith(enterprise_ricoh))
            {
                return ENTERPRISE.RICOH;
            }
            if (value.StartsWith(enterprise_lexmark))
            {
                return ENTERPRISE.LEXMARK;
            }
            if (value.StartsWith(enterprise_konica))
            {
                return ENTERPRISE.KONICA;
            }
            if (value.StartsWith(enterprise_canon))
            {
                return ENTERPRISE.CANON;
            }
            if (value.StartsWith(enterprise_samsung))
            {
                return ENTERPRISE.SAMSUMG;
            }
            if (value.StartsWith(enterprise_kyocera))
            {
                return ENTERPRISE.KYOCERA;
            }
            if (value.StartsWith(enterprise_1536))
            {
                return ENTERPRISE.E_1536;
            }
            if (value.StartsWith(enterprise_oki))
            {
                return ENTERPRISE.OKI;
            }
            if (value.StartsWith(enterprise_2385))
            {
                return ENTERPRISE.E_2385;
            }
            if (value.StartsWith(enterprise_novell))
            {
                return ENTERPRISE.NOVELL;
            }
            // No prefix matched. A null value would already have thrown at the first StartsWith
            // call.
            return ENTERPRISE.UNKNOWN;
        }
        /// <summary>
        /// Returns the arc that directly follows the enterprise root. For example,
        /// "1.3.6.1.4.1.11.2.3" splits into nine parts, and part 6 is "11", so the result is 11.
        /// </summary>
        public static int GetEnterprise(string value)
        {
            // The trailing dot keeps "1.3.6.1.4.10" from matching. An input of exactly
            // "1.3.6.1.4.1." passes this test but leaves part 6 empty, so int.Parse throws
            // FormatException. It also throws on a non-numeric arc or on one that does not fit in
            // an int.
            if (value.StartsWith("1.3.6.1.4.1."))
            {
                var ar = value.Split('.');
                return int.Parse(ar[6]);
            }
            return 0;
        }

        /// <summary>
        /// Every constant is a full path from the root, written without a leading dot. That is the
        /// form MibTree.Parse and the prefix tests in FindEnterprise expect.
        /// </summary>
        public const string iso = "1";
        public const string org = "1.3";
        public const string dod = "1.3.6";
        public const string internet = "1.3.6.1";
        public const string mgmt = "1.3.6.1.2";
        public const string sysDescr = "1.3.6.1.2.1.1.1";
        public const string sysObjectID = "1.3.6.1.2.1.1.2";
        public const string sysUpTime = "1.3.6.1.2.1.1.3";
        public const string sysContact = "1.3.6.1.2.1.1.4";
        public const string sysName = "1.3.6.1.2.1.1.5";
        public const string ifType = "1.3.6.1.2.1.2.2.1.3";
        public const string ifPhysAddress = "1.3.6.1.2.1.2.2.1.6";
        public const string host = "1.3.6.1.2.1.25";
        public const string hrStorage = "1.3.6.1.2.1.25.2";
        public const string hrMemorySize = "1.3.6.1.2.1.25.2.2.0";
        public const string hrStorageDesc = "1.3.6.1.2.1.25.2.3.1.3";
        public const string hrDevicePrinter = "1.3.6.1.2.1.25.3.1.5";
        public const string hrDeviceDiskStorage = "1.3.6.1.2.1.25.3.1.6";
        public const string hrDeviceType = "1.3.6.1.2.1.25.3.2.1.2";
        public const string hrDeviceDescr = "1.3.6.1.2.1.25.3.2.1.3";
        public const string hrFSTable = "1.3.6.1.2.1.25.3.8";
        public const string hrFSMountPoint = "1.3.6.1.2.1.25.3.8.1.2";
        public const string hrFSStorageIndex = "1.3.6.1.2.1.25.3.8.1.7";
        public const string printermib = "1.3.6.1.2.1.43";
        public const string prtMarkerEntry = "1.3.6.1.2.1.43.10.2.1";
        public const string prtMarkerIndex = "1.3.6.1.2.1.43.10.2.1.1";
        public const string prtMarkerMarkTech = "1.3.6.1.2.1.43.10.2.1.2";
        public const string prtMarkerCounterUnit = "1.3.6.1.2.1.43.10.2.1.3";
        public const string prtMarkerLifeCount = "1.3.6.1.2.1.43.10.2.1.4";
        public const string prtMarkerPowerOnCount = "1.3.6.1.2.1.43.10.2.1.5";
        public const string prtMarkerProcessColorants = "1.3.6.1.2.1.43.10.2.1.6";
        public const string prtMarkerSpotColorants = "1.3.6.1.2.1.43.10.2.1.7";
        public const string prtMarkerSupplyEntry = "1.3.6.1.2.1.43.11.1.1";
        public const string prtConsoleDisplayBufferText = "1.3.6.1.2.1.43.16.5.1.2";
        public const string experimental = "1.3.6.1.3";
        public const string _private = "1.3.6.1.4";
        public const string enterprise = "1.3.6.1.4.1";

        public const string prtMarkerSuppliesMarkerIndex = "1.3.6.1.2.1.43.11.1.1.2";
        public const string prtMarkerSuppliesColorantIndex = "1.3.6.1.2.1.43.11.1.1.3";
        public const string prtMarkerSuppliesClass = "1.3.6.1.2.1.43.11.1.1.4";
        public const string prtMarkerSuppliesType = "1.3.6.1.2.1.43.11.1.1.5";
        public const string prtMarkerSuppliesDescription = "1.3.6.1.2.1.43.11.1.1.6";
        public const string prtMarkerSuppliesSupplyUnit = "1.3.6.1.2.1.43.11.1.1.7";
        public const string prtMarkerSuppliesMaxCapacity = "1.3.6.1.2.1.43.11.1.1.8";
        public const string prtMarkerSuppliesLevel = "1.3.6.1.2.1.43.11.1.1.9";
        /// <summary>
        /// Each branch is the enterprise root plus the vendor's arc from ENTERPRISE. FindEnterprise
        /// tests these as raw string prefixes, so a longer number that starts with a shorter one
        /// also matches it.
        /// </summary>
        public const string enterprise_hp = "1.3.6.1.4.1.11";
        public const string enterprise_novell = "1.3.6.1.4.1.23";
        public const string enterprise_xerox = "1.3.6.1.4.1.253";
        public const string enterprise_samsung = "1.3.6.1.4.1.236";
        public const string enterprise_microsoft = "1.3.6.1.4.1.311";
        public const string enterprise_ricoh = "1.3.6.1.4.1.367";
        public const string enterprise_lexmark = "1.3.6.1.4.1.641";
        public const string enterprise_kyocera = "1.3.6.1.4.1.1347";
        public const string enterprise_1536 = "1.3.6.1.4.1.1536";
        public const string enterprise_canon = "1.3.6.1.4.1.1602";
        public const string enterprise_oki = "1.3.6.1.4.1.2001";
        public const string enterprise_2385 = "1.3.6.1.4.1.2385";
        public const string enterprise_konica = "1.3.6.1.4.1.18334";
        /// <summary>
        /// The hp_ fields below extend this base with 1.1.3.n.
        /// </summary>
        public const string hpmib = "1.3.6.1.4.1.11.2.3.9.4.2";

        public const string hp_model_number = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.1";
        public const string hp_model_name = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.2";
        public const string hp_serial_number = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3";
        public const string hp_fw_rom_datecode = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5";
        public const string hp_fw_rom_revision = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6";
       
    }

    /// <summary>
    /// Two structures are kept in step: the Node tree, keyed by arc number from a root with ID 0,
    /// and Symbols, which maps each name to the first node that received it. Parse and Ignore both
    /// depend on names already being in Symbols.
    /// </summary>
    public class MibTree : IMibNameResolver
    {
        /// <summary>
        /// A tree vertex. ID comes from MibTree.NextID in creation order, and the root alone has ID
        /// 0. Absolute controls how ToName renders the node, and Ignore marks the node's whole
        /// subtree.
        /// </summary>
        class Node
        {
            public int ID;
            public bool Ignore;
            public bool Absolute;
            public Node Parent;
            public uint No;
            public string Name;
            /// <summary>
            /// Stays null until the first child is added, so every walk checks it before a lookup.
            /// </summary>
            public Dictionary<uint, Node> SubNodes = null;

            public Node(uint no, Node Parent,int ID)
            {
                this.ID = ID;
                this.No = no;
                this.Parent = Parent;
                this.Absolute = false;
                this.Ignore = false;
            }
            /// <summary>
            /// A named node returns only its own name. An unnamed one returns its parent's text
            /// followed by "(No)". For example, unnamed arc 5 under a node named mgmt gives
            /// "mgmt(5)". The unnamed root gives "(0)", so an unnamed top-level arc 1 gives
            /// "(0)(1)".
            /// </summary>
            public override string ToString()
            {
                if (this.Name != null) { return this.Name; }

                StringBuilder sb = new StringBuilder(); ;
                if (Parent != null)
                {
                    sb.Append(Parent.ToString());
                }
                if (Name != null)
                {
                    sb.Append(Name);
                }
                sb.Append('(').Append(No).Append(')');
                return sb.ToString();
            }
            /// <summary>
            /// Writes the path from the root down to this node. With useNames, the nearest named
            /// ancestor replaces everything above it, so if 1.3 is named org, node 1.3.6 renders as
            /// "org.6". The root writes nothing.
            /// </summary>
            public void ToNumString(StringBuilder sb, bool useNames)
            {
                if (useNames && this.Name != null)
                {
                    sb.Append(this.Name);
                    return;
                }
                if (Parent != null)
                {
                    Parent.ToNumString(sb, useNames);
                    // No dot is written after the root, whose ID is 0, so a top-level arc starts
                    // the string without a leading dot, as in "1.3.6".
                    if (Parent.ID != 0) { sb.Append('.'); }
                    sb.Append(No);
                    return;
                }
            }
            public string ToNumString()
            {
                StringBuilder sb = new StringBuilder();
                this.ToNumString(sb, false);
                return sb.ToString();

            }
            public string ToNameString()
            {
                StringBuilder sb = new StringBuilder();
                this.ToNumString(sb, true);
                return sb.ToString();

            }
            /// <summary>
            /// Writes one row per node, depth-first in dictionary enumeration order, with its ID,
            /// parent ID, arc number, numeric path and name path. The root is left out, and its
            /// top-level children show 0 as parent ID.
            /// </summary>
            public void DumpNodes(StringBuilder sb)
            {
                int PID = 0;
                if (Parent != null) { PID = Parent.ID;}
                
                if (ID != 0) { sb.Append(string.Format("{0,5},{1,5},{2,5},     {3,-50},{4}\n", ID,PID,No, this.ToNumString(), this.ToNameString())); }
                if (SubNodes != null)
                {
                    foreach (KeyValuePair<uint, Node> kv in SubNodes)
                    {
                        if (kv.Value == null)
                        {
                            continue;
                        }
                        kv.Value.DumpNodes(sb);
                    }
                }
            }
        }

        /// <summary>
        /// Advanced once for each node created, so the root gets ID 0 and the nodes that follow get
        /// 1, 2 and so on, in creation order.
        /// </summary>
        int NextID = 0;
        Node Root;
        /// <summary>
        /// Only Add fills this map, and the first node given a name keeps the entry even if the
        /// same name is later set on another node.
        /// </summary>
        private Dictionary<string, Node> Symbols = new Dictionary<string, Node>();

        /// <summary>
        /// Prints each node through ToString in pre-order and skips ignored nodes along with
        /// everything below them.
        /// </summary>
        private void Dump(Node n)
        {
            if (n.Ignore) { return; }
            Console.WriteLine(n.ToString());
            if (n.SubNodes != null)
            {
                foreach (Node xn in n.SubNodes.Values)
                {
                    Dump(xn);
                }
            }
        }

        /// <summary>
        /// Walks MibVal from index, creating any missing unnamed nodes along the way, and names
        /// only the last node. Names are never cleared, so passing a null Name keeps whatever name
        /// the node already has. An empty array throws at MibVal[0].
        /// </summary>
        private void NodeAdd(Node n, string Name, uint[] MibVal, int index)
        {
            Node sn = null;
            uint no = MibVal[index];

            if (n.SubNodes == null)
            {
                n.SubNodes = new Dictionary<uint, Node>();
            }
            n.SubNodes.TryGetValue(no, out sn);

            if (sn == null)
            {
                sn = new Node(no, n, NextID++);
                n.SubNodes.Add(no, sn);
            }

            // Only the final arc carries the name. Nodes created on the way stay unnamed unless a
            // separate entry names them.
            if (index == MibVal.Length - 1)
            {
                if (Name != null)
                {
                    sn.Name = Name;
                    // sn.Name is overwritten regardless, but Symbols keeps its first mapping. If
                    // two OIDs share a name, both nodes show the name, yet Parse resolves it to
                    // the first one.
                    if (!Symbols.ContainsKey(Name))
                    {
                        Symbols.Add(Name, sn);
                    }
                }
                return;
            }
            NodeAdd(sn, Name, MibVal, index + 1);
        }
        /// <summary>
        /// Marks a node as ignored, creating the path to it when needed. Ignore then treats
        /// everything under that node as ignored too.
        /// </summary>
        private void NodeIgnore(Node n, uint[] MibVal, int index)
        {
            Node sn = null;
            uint no = MibVal[index];

            if (n.SubNodes == null)
            {
                n.SubNodes = new Dictionary<uint, Node>();
            }
            n.SubNodes.TryGetValue(no, out sn);

            if (sn == null)
            {
                sn = new Node(no, n, NextID++);

                n.SubNodes.Add(no, sn);
            }

            // A trailing 0 arc is treated as the instance suffix of its parent. For [1,2,0], the
            // node for 1.2 is marked and no node for 0 is created.
            if (index == MibVal.Length - 2 && MibVal[index + 1] == 0)
            {
                sn.Ignore = true;
                return;
            }

            if (index == MibVal.Length - 1)
            {
                sn.Ignore = true;
                return;
            }
            NodeIgnore(sn, MibVal, index + 1);
        }

        /// <summary>
        /// Turns a dotted string into arcs ordered from the root down. Only the first part may be a
        /// name, and it expands to that node's full path. For example, if a name sits at
        /// 1.3.6.1.4.1.11, then "name.2.4" yields [1,3,6,1,4,1,11,2,4].
        /// </summary>
        public uint[] Parse(string oid)
        {
            List<uint> Ret = new List<uint>();

            string[] ar = oid.Split('.');
            uint No;

            // The loop runs from the last part to the first, so the arcs collect in reverse. A
            // name's path is also gathered leaf-to-root, which is why a single Reverse at the end
            // restores the order.
            for (int j=ar.Length-1; j >= 0;j--)
            {
                if (uint.TryParse(ar[j], out No))
                {
                    Ret.Add(No);
                    continue;
                }
                else if (j==0)
                {
                    // A leading dot leaves an empty first part, which lands here and goes through
                    // the symbol lookup like any other name.
                    Node n= null;
                    Symbols.TryGetValue(ar[j],out n);
                    if (n == null)
                    {
                        throw new Exception("Unknown Name:" + ar[j]);
                    }
                    // Stops before the root, so the root's own arc 0 never appears in the result.
                    while (n.Parent != null)
                    {
                        Ret.Add(n.No);
                        n = n.Parent;
                    }
                    continue;
                }
               else
                {
                    // A name anywhere after the first part is rejected, as in "1.3.name".
                    throw new Exception("Unexpected Name:" + ar[j]);
                }
            }
            Ret.Reverse();
            return Ret.ToArray();
        }

        /// <summary>
        /// Returns true as soon as any node on the OID's path is marked, so marking one node covers
        /// its whole subtree. Names are resolved through Parse, so an unknown leading name throws
        /// rather than returning false.
        /// </summary>
        public bool Ignore(string oid)
        {
            uint[] ar = Parse(oid);
            Node n = Root;
            int i = 0;
            // OIDs shorter than seven arcs skip the check. The branch has no effect, since i is
            // already 0.
            if (ar.Length > 6 && ar[6] == 11)
            {
                i = 0;
                //hewlett-packard
            }

            // The walk begins at the root's children, so an Ignore flag on the root itself is
            // never seen. The walk ends with false once an arc leaves the tree.
            while (n != null && i < ar.Length)
            {
                uint no = ar[i++];
                Node mn = null;
                if (n.SubNodes != null)
                {
                    n.SubNodes.TryGetValue(no, out mn);
                }
                n = mn;
                if (n != null)
                {
                    if (mn.Ignore == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Renders arcs as text while walking the tree. The walk stops for good at the first arc
        /// the tree lacks, and every later arc is printed as a number.
        /// </summary>
        public string ToName(uint[] MibVal)
        {
            Node n = Root;
            StringBuilder sb = new StringBuilder();

            foreach (uint no in MibVal)
            {
                String Name = null;
                bool Absolute = false;

                if (n != null)
                {
                    Node sn = null;
                    if (n.SubNodes != null)
                    {
                        n.SubNodes.TryGetValue(no, out sn);
                    }
                    if (sn == null)
                    {
                        n = null;
                    }
                    else
                    {
                        n = sn;
                        if (n.Name != null)
                        {
                            Name = n.Name;
                            Absolute = n.Absolute;
                        }
                    }
                }

                if (Name != null)
                {
                    if (Absolute)
                    {
                        // An absolute name discards everything rendered so far and stands as the
                        // new prefix.
                        sb.Length = 0;
                        sb.Append(Name);
                    }
                    else
                    {
                        if (sb.Length > 0) { sb.Append('.'); }
                        sb.Append(Name);
                        sb.Append('(');
                        sb.Append(no);
                        sb.Append(')');
                    }
                }
                else
                {
                    // Numeric arcs always get a leading dot, so an OID that starts with an unnamed
                    // arc renders as ".1...".
                    sb.Append('.');
                    sb.Append(no);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds the numeric path and names its last node. A null Name only ensures the path exists.
        /// </summary>
        public void Add(string Name, uint[] MibVal)
        {
            NodeAdd(Root, Name, MibVal, 0);
        }
        /// <summary>
        /// Absolute is set on the node Symbols holds for Name. If that name was first registered at
        /// another OID, that earlier node is the one changed, not the node just added.
        /// </summary>
        public void Add(string Name, string MibVal, bool Absolute)
        {
            Add(Name, Parse(MibVal));
            Node sn = null;
            if (Name != null && Symbols.TryGetValue(Name, out sn))
            {
                sn.Absolute = Absolute;
            }
        }
        public void Add(string Name, string MibVal)
        {
            this.Add(Name, MibVal, false);
        }
        /// <summary>
        /// Marks by arc array. For a trailing 0, see NodeIgnore.
        /// </summary>
        public void DoIgnore(uint[] MibVal)
        {
            NodeIgnore(Root, MibVal, 0);
        }

        /// <summary>
        /// Construction does I/O: it reads mibtree.txt, writes a node dump, and ends with
        /// OidTable.getOids, which writes its own XML. The order of lines in the file matters,
        /// because Parse resolves a leading name only against lines already loaded.
        /// </summary>
        public MibTree()
        {
            OidTable t = new OidTable();
            NextID = 0;
            // Taking 0 for the root makes Parent.ID != 0 in ToNumString mean the parent is not the
            // root.
            Root = new Node(0,null,NextID++);
            // Any exception here is swallowed with no output. The ignore marks, the dump, or both
            // may then be skipped, and the constructor still returns normally.
            try
            {
                
                if (File.Exists("mibtree.txt"))
                {
                    TextReader tr = new StreamReader("mibtree.txt");
                    char[] seps = new char[] { ' ', '\t' };
                    while (true)
                    {
                        string Line = null;
                        try
                        {
                            Line = tr.ReadLine();
                            if (Line == null)
                            {
                                break;
                            }
                            Line = Line.Trim();
                            if (Line.Equals(""))
                            {
                                continue;
                            }
                            if (Line.StartsWith("#"))
                            {
                                continue;
                            }
                            // Fields are split on spaces and tabs with empty entries removed. A
                            // line with fewer than three fields throws IndexOutOfRangeException,
                            // which the catch below reports.
                            string[] ar = Line.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                            string Name = ar[0];
                            string MibVal = ar[1];
                            // Only the exact text "1" makes the entry absolute. Any other third
                            // field leaves it relative.
                            bool Absolute = ar[2].Equals("1");
                            // An asterisk creates or reaches the path without naming it.
                            if (Name == "*") { Name = null; }
                            this.Add(Name, MibVal, Absolute);
                            // Runs after the tree has already taken the line. If OidTable throws,
                            // for example on a duplicated name, the two trees differ by this entry
                            // and loading stops.
                            t.Add(MibVal, Name);
                        }
                        catch (Exception xe)
                        {
                            // The first bad line ends the loop, so every later line in the file is
                            // skipped. Parsing resumes only on the next construction.
                            Console.WriteLine(Line);
                            Console.WriteLine(xe.ToString());
                            break;
                        }
                    }
                    tr.Close();
                }

                // These marks apply only if mibtree.txt defined the names. Ignore then reports
                // everything beneath them.
                Node n = null;
                if (Symbols.TryGetValue("ip", out n))
                {
                    n.Ignore = true;
                }
                if (Symbols.TryGetValue("tcp", out n))
                {
                    n.Ignore = true;
                }
                if (Symbols.TryGetValue("udp", out n))
                {
                    n.Ignore = true;
                }
                if (Symbols.TryGetValue("controlpanel-display", out n))
                {
                    n.Ignore = true;
                }
                // Builds a TagOid from the name-prefixed path "hp.2.4" with this tree and passes
                // its value to DoIgnore.
                this.DoIgnore(new TagOid("hp.2.4", this).value);

                StringBuilder sb = new StringBuilder(); ;
                sb.Append("   ID   PAR    NO      OID\n");
                Root.DumpNodes(sb);
                // Writes the dump to a fixed absolute path. If the write fails, the surrounding
                // catch absorbs the error.
                File.WriteAllText(@"W:\cc.mib", sb.ToString());
            }
            catch
            {
            }

         

            // Runs even when loading failed and writes its own output file.
            t.getOids();
        }



    }

    /// <summary>
    /// Holds a second OID tree keyed by int arcs under a root with arc -1. Nodes can be numbered,
    /// exported to a DataTable and rebuilt from one, and IDs link a numeric string to an int.
    /// </summary>
    public class OidTable
    {
        public OidTable()
        {
        }
        /// <summary>
        /// The column names shared by MakeTable, Make and the DataTable constructor, so all three
        /// must stay in step.
        /// </summary>
        public static string F_OIDID = "OidID";
        public static string F_PARENTID = "ParentID";
        public static string F_NO = "No";
        public static string F_NAME = "Name";
        public static string F_OIDSTR = "OidStr";
        public static string F_OIDNAMESTR = "OidNameStr";

        /// <summary>
        /// Rebuilds the tree from rows. A row is placed under the row whose OidID equals its
        /// ParentID, provided that row came earlier. Otherwise, including ParentID 0, it goes
        /// directly under the root. Tables from getOids list parents before their children, so they
        /// rebuild in the same shape.
        /// </summary>
        public OidTable(System.Data.DataTable dt)
        {
            Dictionary<int, OidNode> dx = new Dictionary<int, OidNode>();

            DataColumn colOidStr = null;
            DataColumn colOidNameStr = null;

            if (dt.Columns.Contains(F_OIDSTR))
            {
                colOidStr = dt.Columns[F_OIDSTR];
            }
            if (dt.Columns.Contains(F_OIDNAMESTR))
            {
                colOidNameStr = dt.Columns[F_OIDNAMESTR];
            }

            foreach (DataRow dr in dt.Rows)
            {
                // A DBNull in the OidID, ParentID or No columns makes these casts throw and aborts
                // the constructor. Name alone tolerates a bad value.
                int OidID = (int)dr[F_OIDID];
                int ParentID = (int)dr[F_PARENTID];
                int No = (int)dr[F_NO];
                string Name = null;
                try
                {
                    Name = dr.IsNull(F_NAME) ? null : (string)dr[F_NAME];
                }
                catch { Name = null; }

                OidNode pn = null;
                if (!dx.TryGetValue(ParentID, out pn))
                {
                    pn = root;
                }
                OidNode pp = pn.Build(No);
                pp.ID = OidID;
                pp.Name = Name;
                if (colOidStr != null)
                {
                    string v = (string)dr[F_OIDSTR];
                    string v2 = pp.ToOidStr();
                    if (!v.Equals(v2))
                    {
                        v2 = null;
                    }
                }
                if (colOidNameStr != null)
                {
                    string v = (string)dr[F_OIDNAMESTR];
                    string v3 = pp.ToOidNameStr();
                    if (!v.Equals(v3))
                    {
                        v3 = null;
                    }
                }
                // A repeated OidID makes Dictionary.Add throw ArgumentException.
                dx.Add(OidID, pp);
            }
        }

        /// <summary>
        /// One arc of the OidTable tree. The no value is the arc and id is the number SetID or the
        /// table constructor assigns, while Used records that Add reached the node.
        /// </summary>
        private class OidNode
        {
            public OidNode(int no, OidNode parent)
            {
                this.no = no;
                this.Parent = parent;
            }

            /// <summary>
            /// Get-or-create: returns the existing child for no, or else adds a new unnamed child,
            /// so repeated calls never duplicate a node.
            /// </summary>
            public OidNode Build(int no)
            {
                if (SubNodes == null)
                {
                    SubNodes = new SubNodeDirectory();
                }

                OidNode xn;
                SubNodes.TryGetValue(no, out xn);
                if (xn == null)
                {
                    xn = new OidNode(no, this);
                    SubNodes.Add(no, xn);
                }

                return xn;
            }

            /// <summary>
            /// Looks up a child by Name with a linear scan and never
            /// creates anything. It returns null when there is no match.
            /// </summary>
            public OidNode Find(string name)
            {
                if (SubNodes == null)
                {
                    return null;
                }
                foreach (KeyValuePair<int, OidNode> kv in SubNodes)
                {
                    if (name.Equals(kv.Value.Name))
                    {
                        return kv.Value;
                    }
                }
                return null;
            }

            /// <summary>
            /// Numbers nodes in pre-order, in dictionary enumeration order, and passes the counter
            /// by ref so that siblings continue the sequence. The root, with arc -1, receives no
            /// number and keeps id 0.
            /// </summary>
            public void SetID(ref int ID)
            {
                if (this.no >= 0)
                {
                    this.id = ID++;
                }

                if (SubNodes == null)
                {
                    return;
                }
                foreach (KeyValuePair<int, OidNode> kv in SubNodes)
                {
                    kv.Value.SetID(ref ID);
                }
            }

            public OidNode Find(int no)
            {
                if (SubNodes == null)
                {
                    return null;
                }

                OidNode rn;
                SubNodes.TryGetValue(no, out rn);

                return rn;
            }

            /// <summary>
            /// Searches depth-first from this node. The root's id stays 0, so looking up 0 returns
            /// the root, and so does any node whose id was never set.
            /// </summary>
            public OidNode FindByID(int ID)
            {
                if (this.ID == ID)
                {
                    return this;
                }
                if (SubNodes == null)
                {
                    return null;
                }
                foreach (KeyValuePair<int, OidNode> kv in SubNodes)
                {
                    OidNode xn = kv.Value.FindByID(ID);
                    if (xn != null)
                    {
                        return xn;
                    }
                }

                return null;
            }
            /// <summary>
            /// Makes an empty table named "Oid" with the six columns that Make fills and the
            /// DataTable constructor reads.
            /// </summary>
            public static DataTable MakeTable()
            {
                DataTable dt = new DataTable();
                dt.TableName = "Oid";

                dt.Columns.Add(new DataColumn(F_OIDID, typeof(int)));
                dt.Columns.Add(new DataColumn(F_PARENTID, typeof(int)));
                dt.Columns.Add(new DataColumn(F_NO, typeof(int)));
                dt.Columns.Add(new DataColumn(F_NAME, typeof(string)));
                dt.Columns.Add(new DataColumn(F_OIDSTR, typeof(string)));
                dt.Columns.Add(new DataColumn(F_OIDNAMESTR, typeof(string)));
                
                return dt;
            }
            /// <summary>
            /// Adds one row per node in pre-order. Parents therefore come before their children,
            /// which is the order the DataTable constructor needs. The root itself is never
            /// written.
            /// </summary>
            public void Make(DataTable dt)
            {
                if (this.no >= 0)
                {
                    DataRow dr = dt.NewRow();
                    dr[F_OIDID] = this.id;
                    // Top-level nodes write the root's id, which is 0. It matches no numbered row,
                    // so on reload those rows go back under the root.
                    dr[F_PARENTID] = this.Parent == null ? 0 : this.Parent.id;
                    dr[F_NO] = this.no;
                    dr[F_NAME] = this.Name;
                    string conv = this.ToOidStr();
                    dr[F_OIDSTR] = conv;
                    conv = this.ToOidNameStr();
                    dr[F_OIDNAMESTR] = conv;

                    dt.Rows.Add(dr);
                }

                if (SubNodes == null)
                {
                    return;
                }
                foreach (KeyValuePair<int, OidNode> kv in SubNodes)
                {
                    kv.Value.Make(dt);
                }
            }

          
            public override string ToString()
            {
                return this.ToOidNameStr();
            }

            /// <summary>
            /// Joins arcs from the top level down. For nodes 1, 3 and 6 it gives "1.3.6". The root
            /// returns null, so a top-level node yields just its own number.
            /// </summary>
            public string ToOidStr()
            {
                if (this.Parent == null) { return null; }
                string vs = this.Parent.ToOidStr();
                if (vs != null)
                {
                    return vs + "." + this.no;
                }
                return "" + this.no;
            }

            /// <summary>
            /// A named node returns only its own name, and unnamed descendants append their arcs to
            /// it. If 1.3 is named org, node 1.3.6 gives "org.6".
            /// </summary>
            public string ToOidNameStr()
            {
                if (this.Parent == null) { return null; }
                if (this.Name != null) { return this.Name; }
                string vs = this.Parent.ToOidNameStr();
                if (vs != null)
                {
                    return vs + "." + this.no;
                }
                return "" + this.no;
            }

            public bool Used
            {
                get { return used; }
                set { this.used = value; }
            }

            public string Name
            {
                get { return name; }
                set { this.name = value; }
            }

            public OidNode Parent
            {
                get { return parent; }
                set { parent = value; }
            }

            public int ID
            {
                get { return id; }
                set { this.id = value; }
            }


            private SubNodeDirectory SubNodes;
            private bool used;
            private string name;
            private int no;
            private OidNode parent;

            private int id;

            /// <summary>
            /// Gives the child map its own type name and adds no behaviour of its own.
            /// </summary>
            private class SubNodeDirectory : System.Collections.Generic.Dictionary<int, OidNode>
            {

            }
        }
        /// <summary>
        /// Arc -1 sets the root apart, so SetID and Make skip it.
        /// </summary>
        private OidNode root = new OidNode(-1, null);

        /// <summary>
        /// Maps each name to its node. Add throws on a repeated name, unlike MibTree's Symbols,
        /// which keeps the first silently.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, OidNode> Symbols = new System.Collections.Generic.Dictionary<string, OidNode>();
        /// <summary>
        /// Walks or creates the path and marks its last node Used. Only a first part may come from
        /// Symbols, and later names must already exist among the current node's children. For
        /// example, "org.6" works if org is registered, and numeric arcs below it are created as
        /// needed.
        /// </summary>
        public void Add(string OidStr, string name)
        {
            OidNode parent = null;
            foreach (string p in OidStr.Split('.'))
            {
                int ix = 0;
                if (int.TryParse(p, out ix))
                {
                    if (parent == null) { parent = root; }
                    parent = parent.Build(ix);
                }
                else
                {
                    // A leading name replaces the root as the starting point, so the numeric arcs
                    // that follow are built beneath that named node.
                    if (parent == null)
                    {
                        OidNode rn = null;
                        this.Symbols.TryGetValue(p, out rn);
                        if (rn == null)
                        {
                            throw new Exception("Unknown Name:" + p);
                        }
                        parent = rn;
                    }
                    else
                    {
                        // Names after the first part never create nodes, so an unknown child name
                        // throws.
                        OidNode rn = parent.Find(p);
                        if (rn == null)
                        {
                            throw new Exception("Unknown Name:" + p);
                        }
                        parent = rn;
                    }
                }
            }
            parent.Used = true;
            // A null or empty name marks the node Used without naming it, which is how MibTree's
            // "*" entries arrive here.
            if (name != null && !name.Equals(""))
            {
                parent.Name = name;
                if (!this.Symbols.ContainsKey(name))
                {
                    this.Symbols.Add(name, parent);
                }
                else
                {
                    // Throws even when the name is registered at the same OID again. Any nodes
                    // already built along the path stay in the tree.
                    throw new Exception("Duplicated Name:" + name);
                }
            }
        }
        /// <summary>
        /// Ensures the path exists and marks it Used, without naming it.
        /// </summary>
        public void Add(string OidStr)
        {
            this.Add(OidStr, null);
        }

        /// <summary>
        /// Numeric arcs are looked up with Find, so a lookup creates no nodes and an arc not in the
        /// table gives null.
        /// </summary>
        private OidNode Find(string OidStr)
        {
            OidNode parent = null;
            foreach (string p in OidStr.Split('.'))
            {
                int ix = 0;
                if (int.TryParse(p, out ix))
                {
                    if (parent == null) { parent = root; }
                    parent = parent.Find(ix);
                    if (parent == null) { return null; }
                }
                else
                {
                    if (parent == null)
                    {
                        OidNode rn = null;
                        this.Symbols.TryGetValue(p, out rn);
                        if (rn == null)
                        {
                            return null;
                        }
                        parent = rn;
                    }
                    else
                    {
                        OidNode rn = parent.Find(p);
                        if (rn == null)
                        {
                            return null;
                        }
                        parent = rn;
                    }
                }
            }
            return parent;
        }

        /// <summary>
        /// SetID starts at 1, so 0 never denotes a real node. FindOidID uses 0 to mean not found.
        /// The XML is also written to a fixed path; a failed write is passed over.
        /// </summary>
        public System.Data.DataTable getOids()
        {
            DataTable rt = OidNode.MakeTable();

            int i = 1;
            // IDs are recomputed on every call. They overwrite any IDs loaded from a DataTable and
            // follow dictionary enumeration order, so a node's ID can change once more nodes are
            // added.
            this.root.SetID(ref i);
            this.root.Make(rt);
            try
            {
                rt.WriteXml(@"W:\OIDS.XML",XmlWriteMode.WriteSchema);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return rt;
        }

        /// <summary>
        /// A node without an assigned id has id 0 and is found as the root, which makes
        /// FindOidStr(0) return null.
        /// </summary>
        public string FindOidStr(int OidID)
        {
            OidNode r = this.root.FindByID(OidID);
            if (r != null)
            {
                return r.ToOidStr();
            }
            return null;
        }

        /// <summary>
        /// Nodes created by Add keep id 0 until getOids runs, so before that this returns 0 for
        /// known and unknown OIDs alike.
        /// </summary>
        public int FindOidID(string OidStr)
        {
            OidNode r = this.Find(OidStr);
            if (r != null)
            {
                return r.ID;
            }
            return 0;
        }
    }

}

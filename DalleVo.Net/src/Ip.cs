/*
 * Models IPv4 addresses and host ranges within one subnet. Ip keeps each address both as a
 * big-endian UInt32 and as four octets, and its comparison and conversion operators let IpRange do
 * plain integer arithmetic on addresses. IpRange masks its endpoints down to a network base and
 * keeps only host offsets, clamped so the all-zero and all-ones host numbers are left out.
 * IpEnumerator walks those offsets through IpRange's Count and indexer, and IpRange.GetEnumerator
 * returning it is what lets foreach run over a range.
 */
namespace DalleVo.Net
{
    using System;
    using System.Linq;
    using System.Text;

    public class Ip
    {
        /// <summary>
        /// Numeric form with the first octet in the top byte, so comparing these values orders
        /// addresses the same way as dotted notation.
        /// </summary>
        private UInt32 address;
        private byte[] adr = new byte[4];

        //
        // Public
        //

        public Ip(UInt32 address)
        {
            this.address = address;
            // Splits the value most-significant byte first: 0x0A000001 gives adr = {10, 0, 0, 1}.
            adr[0] = (byte)((this.address >> 24) & 0xFF);
            adr[1] = (byte)((this.address >> 16) & 0xFF);
            adr[2] = (byte)((this.address >>  8) & 0xFF);
            adr[3] = (byte)((this.address      ) & 0xFF);
        }

        public Ip(string address)
        {            
            System.Net.IPAddress addr = System.Net.IPAddress.Parse(address.Trim());
            // Only the first four bytes are read, and the UInt32 is rebuilt from them so both
            // forms stay in step.
            adr[0] = addr.GetAddressBytes()[0];
            adr[1] = addr.GetAddressBytes()[1];
            adr[2] = addr.GetAddressBytes()[2];
            adr[3] = addr.GetAddressBytes()[3];
            this.address = (((UInt32)adr[0] << 24) + ((UInt32)adr[1] << 16) + ((UInt32)adr[2] << 8) + adr[3]);
        }

        public override string ToString()
        {
            return adr[0].ToString() + "." + adr[1].ToString() + "." + adr[2].ToString() + "." + adr[3].ToString();
        }

        public static bool operator < (Ip a, Ip b)
        {
            if ( a.address < b.address )
            {
                return true;
            }
            return false;
        }

        public static bool operator > (Ip a, Ip b)
        {
            if ( a.address > b.address )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Implicit conversion that IpRange relies on to add host offsets to a network base.
        /// </summary>
        public static implicit operator UInt32(Ip a)
        {
            return a.address;
        }

        public static Ip operator ++(Ip a)
        {
            // Returns a new instance with the value plus one, leaving the operand unchanged.
            return new Ip(a.address+1);
        }

        public static UInt32 Mask(Int32 i)
        {
            // Builds a prefix mask by shifting all-ones left: Mask(24) = 0xFFFFFF00, Mask(16) =
            // 0xFFFF0000.
            return (UInt32.MaxValue << (32 - i));
        }

        public System.Net.IPEndPoint EndPoint(int Port)
        {
            return new System.Net.IPEndPoint(this.Address, Port);
        }

        public System.Net.IPAddress Address
        {
            get
            {
                return new System.Net.IPAddress(adr);
            }
        }

        public string FirstInRangeAsStr()
        {
            // Keeps the first three octets and forces the last to 1, so it describes a /24-shaped
            // range whatever the real mask.
            return adr[0] +"." + adr[1] + "." + adr[2] + ".1";
        }

        public string LastInRangeAsStr()
        { 
            return adr[0] +"." + adr[1] + "." + adr[2]  + ".254";
        }

        public string ToSortIP()
        {
            return String.Format("{0:000}.{1:000}.{2:000}.{3:000}", adr[0], adr[1], adr[2], adr[3]);
        }

        public static string ToSortIP(string address)
        {
            // Pads the text pieces without parsing them, and needs at least four dot-separated
            // parts or indexing arr throws.
            string[] arr = address.Trim().Split('.');
            System.Text.StringBuilder val = new System.Text.StringBuilder();
            val.Append(arr[0].PadLeft(3, '0')).Append(".").Append(arr[1].PadLeft(3, '0')).Append(".").Append(arr[2].PadLeft(3, '0')).Append(".").Append(arr[3].PadLeft(3, '0'));
            return val.ToString(); 
        }
    }

    #region IpEnumerator

    public class IpEnumerator
    {
        IpRange range;
        /// <summary>
        /// Starts at -1 so the first MoveNext moves to index 0; Current is only valid after
        /// MoveNext has returned true.
        /// </summary>
        int index;

        public IpEnumerator(IpRange range)
        {
            this.range = range;
            this.index = -1;
        }

        public Boolean MoveNext()
        {
            this.index++;
            return (this.index < range.Count);
        }

        public Ip Current
        {
            get
            {
                return this.range[(UInt32)index];
            }
        }
    }
    #endregion

    #region IpRange

    public class IpRange 
    {
        /// <summary>
        /// Network base address, with all host bits cleared.
        /// </summary>
        private Ip range;
        /// <summary>
        /// min and max bound the host offset; max is the all-ones host part (~mask), 255 for /24.
        /// </summary>
        private UInt32 min;
        private UInt32 max;
        /// <summary>
        /// Host offsets of the first and last addresses after clamping; Count and the indexer are
        /// based on these.
        /// </summary>
        private UInt32 from;
        private UInt32 to;
        /// <summary>
        /// Unclamped endpoints as given or computed; Contains tests against these and not against
        /// from and to.
        /// </summary>
        private Ip From;
        private Ip To;

        public IpRange (string FromIp, Int32 mask)
        {
            // Calculate mask
            UInt32 m = Ip.Mask(mask);
            From = new Ip(FromIp);
            UInt32 addr = (UInt32)From;
            // Calculate To-IP based on mask
            UInt32 a = (addr & m);
            a = (a | ~m);
            To = new Ip(a);

            // Check that From is less then To IP
            if (From > To) throw new ArgumentException("From > To");

            // Get UInt32
            UInt32 b = (UInt32)To;

            // More convinient 
            min = 0x00;             // => 0.0.0.0
            max = ~m;               // => ie.: Mask 24 => 255

            // Mask them so for instance 10.0.0.12 => 10.x = 10.x.x.x
            addr &= m;
            b &= m;

            // Check that subnetmask is the same
            if ( addr != b ) throw new ArgumentException("Not the same subnet mask");

            this.range = new Ip (addr);

            // We just use 4 bytes, then remove subnetmask  (ie.: 10.1.5.1 => 1.5.1 => 0x00 -> 0xFF
            this.from = (UInt32)From &  ~m;
            this.to = (UInt32)To & ~m;               
            if (from <= min) from = min+1;    // no inbetween => xxx.xxx.xxx.0
            if (from >= max) from = max-1;    // no inbetween => xxx.xxx.xxx.255 
            if (to <= min) to = min + 1;      // no inbetween => xxx.xxx.xxx.0
            if (to >= max) to = max - 1;      // no inbetween => xxx.xxx.xxx.255
        }

        public IpRange (string FromIp, string ToIp, Int32 mask)
        {
            // Calculate mask
            UInt32 m = Ip.Mask(mask);
            From = new Ip(FromIp);
            // Both ends are given explicitly, and the mask is only used to check that they share a
            // subnet and to find the base.
            To = new Ip(ToIp);

            // Check that From is less then To IP
            if (From > To) throw new ArgumentException("From > To");

            // Get UInt32
            UInt32 addr = (UInt32)From;
            UInt32 b = (UInt32)To;

            // More convinient 
            min = 0x00;             // => 0.0.0.0
            max = ~m;               // => ie.: Mask 24 => 255

            // Mask them so for instance 10.0.0.12 => 10.x = 10.x.x.x
            addr &= m;
            b &= m;

            // Check that subnetmask is the same
            if ( addr != b ) throw new ArgumentException("Not the same subnet mask");

            this.range = new Ip (addr);

            // We just use 4 bytes, then remove subnetmask  (ie.: 10.1.5.1 => 1.5.1 => 0x00 -> 0xFF
            this.from = (UInt32)From &  ~m;
            this.to = (UInt32)To & ~m;               
            if (from <= min) from = min+1;    // no inbetween => xxx.xxx.xxx.0
            if (from >= max) from = max-1;    // no inbetween => xxx.xxx.xxx.255 
            if (to <= min) to = min + 1;      // no inbetween => xxx.xxx.xxx.0
            if (to >= max) to = max - 1;      // no inbetween => xxx.xxx.xxx.255
        }

        public IpEnumerator GetEnumerator()
        {
            return new IpEnumerator (this);
        }

        public UInt32 Count
        {
            get 
            {
                // Inclusive count of host offsets: from 12 to 254 gives 243.
                return this.to - this.from + 1;
            }
        }
        
        public Ip this[UInt32 index]
        {
            get 
            {
                return new Ip(this.range + this.from+index);
            }
        }

        public override string ToString()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(this[0].ToString());
            s.Append("-");
            s.Append(this[this.Count - 1].ToString());
            return s.ToString();
        }

        public static bool TryParse(string s, out IpRange range)
        {
            try
            {
                string[] t = s.Split('-');
                // Expects "a-b" and always uses a /24 mask. Any exception, such as a missing dash,
                // bad address or different subnet, becomes a false result with a null range.
                range = new IpRange(t[0], t[1], 24);
                return true;
            } 
            catch (Exception)
            {
                range = null;
                return false;
            }
        }

        public Boolean Contains(string addr)
        {
            Ip ip = new Ip(addr);
            // Because it uses From and To, an address that clamping excluded, such as a .255
            // endpoint, still counts as contained.
            if (ip < From) return false;
            if (ip > To) return false;
            return true;
        }

        public UInt32 First
        {
            get 
            {
                return ((UInt32)this.range + this.from);
            }
        }

        public UInt32 Last
        {
            get 
            {
                return ((UInt32)this.range + this.to);
            }
        }

        public Ip FirstIP
        {
            get
            {
                return new Ip((UInt32)this.range + this.from);
            }
        }

        public Ip LastIP
        {
            get
            {
                return new Ip((UInt32)this.range + this.to);
            }
        }

        public Ip FirstIP_Ofs(Int16 ofs)
        {
            // Moves the first host offset by a signed amount, e.g. from = 12 with ofs = -2 gives
            // 10.0.0.10. The result is not limited to the range.
            UInt32 a = this.from;
            if (ofs > 0)
            {
                a += (UInt32)ofs;
            }
            else if (ofs < 0)
            {
                a -= (UInt32)(-ofs);
            }
            return new Ip((UInt32)this.range + a);
        }

        public Ip LastIP_Ofs(Int16 ofs)
        {
            // Same as FirstIP_Ofs, but it starts from the last host offset.
            UInt32 a = this.to;
            if (ofs > 0)
            {
                a += (UInt32)ofs;
            }
            else if (ofs < 0)
            {
                a -= (UInt32)(-ofs);
            }
            return new Ip((UInt32)this.range + a);
        }
    }
    #endregion
}

/*
 * Holds an IPv4 address as four bytes, taken either from dotted-decimal text or from a Builder.
 * Contents yields the raw octets, while ToString prints dotted decimal, adding an "IP:" prefix in
 * "dump" format, unless a custom formatter handles the type.
 */
using System;
using System.Text;
using DalleVo.Snmp;

namespace WELTERIX.SNMP
  {
  /// <summary>
  /// An IP address.
  /// </summary>
  public class TagIpAddress : Tag
    {
    byte[] value=new byte[4];
    
    public TagIpAddress(string address) : base(TAG_IPADDR)
      {
      string[] s=address.Split(new char[] {'.'});
      value[0]=Byte.Parse(s[0]);
      value[1]=Byte.Parse(s[1]);
      value[2]=Byte.Parse(s[2]);
      value[3]=Byte.Parse(s[3]);
      }
    
    internal TagIpAddress(Builder B) : base(B)
      {
      // The out parameter replaces the four-byte array allocated at the field.
      B.BuildIpAddress(out TagNo,out value);
      }
    
    public override string Contents()
      {
      StringBuilder T=new StringBuilder();
      // Each octet becomes one character, so 192 becomes U+00C0.
      T.Append((char)value[0]);
      T.Append((char)value[1]);
      T.Append((char)value[2]);
      T.Append((char)value[3]);
      return T.ToString();
      }

    public byte[] Value
      {
      get
        {
        return value;
        }
      set
        {
        this.value=value;
        }
      }

    public override string ToString(string format, IFormatProvider formatProvider) 
      {
      if(formatProvider!=null)
        {
        ICustomFormatter fmt=formatProvider.GetFormat(GetType()) as ICustomFormatter;
        if(fmt!=null)
          return fmt.Format(format,this,formatProvider);
        }

      if(format==null)
        format="G";
      StringBuilder T=new StringBuilder();
      // "dump" differs from the default only by its "IP:" prefix.
      switch(format)
        {
        case "dump":
          T.Append("IP:");
          T.Append(value[0]);
          T.Append('.');
          T.Append(value[1]);
          T.Append('.');
          T.Append(value[2]);
          T.Append('.');
          T.Append(value[3]);
          return T.ToString();
        }
      T.Append(value[0]);
      T.Append('.');
      T.Append(value[1]);
      T.Append('.');
      T.Append(value[2]);
      T.Append('.');
      T.Append(value[3]);
      return T.ToString(); 
      }  
    }
  }

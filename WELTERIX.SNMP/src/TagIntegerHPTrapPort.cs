using System;
using System.Collections;
using System.Text;
using DalleVo.Snmp;


namespace WELTERIX.SNMP
  {
  /// <summary>
  /// Summary description for TagIntegerHPTrapPort.
  /// </summary>
  public class TagIntegerHPTrapPort : TagInteger
    {
    public TagIntegerHPTrapPort(long value)
      : base(value)
      {
      }
    
    public override string Contents()
      {
      StringBuilder T=new StringBuilder();    
      // Values from -127 to 127 become a single character cast from the value itself.
      if(value>=-127 && value<=127)
        T.Append((char)value);
      else
        {
        ArrayList L=new ArrayList();
        // Emits at least four bytes, then keeps shifting until only sign bits remain, e.g. 300
        // gives 00 00 01 2C.
        for(long X=value;L.Count<4 || X!=0 && X!=-1;X>>=8)
          L.Add((char)(X&0xFF));    
        // The L list contains the intger in little endian format
        for(int N=L.Count-1;N>=0;N--)
          T.Append((char)L[N]);
        }

      return T.ToString();
      }  
    }
  }

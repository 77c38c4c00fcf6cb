/*
 * Represents a NULL tag with no contents: it is built either from TAG_NULL or from a Builder that
 * sets its tag number, and it renders as empty text except in "dump" format.
 */
using System;
using System.Text;

namespace DalleVo.Snmp
  {
  /// <summary>
  /// A Null value.
  /// </summary>
  public class TagNull : Tag
    {
    public TagNull() : base(TAG_NULL)
      {
      }

    internal TagNull(Builder B) : base(B)
      {
      // Only the tag number is read from the Builder, because a NULL carries no value.
      B.BuildNull(out this.TagNo);
      }
    
    public override string Contents()
      {
      return "";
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
      switch(format)
        {
        // Only "dump" gives visible text; "G", null and any other format fall through to an empty
        // string.
        case "dump":
          StringBuilder T=new StringBuilder();
          T.Append("NULL:");
          return T.ToString();
        }
        
      return "";
      } 
 
    }
  }

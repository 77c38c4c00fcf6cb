/*
 * Gets a value's runtime type, falling back to the static type for null or Nullable<T> values.
 */
using System;
namespace WELTERIX.Tools.Reflection
{
  public static class DataTypeHelper
  {
    public static Type GetRealType<T>(this T source)
    {
      Type t = typeof(T);
      return (source == null || Nullable.GetUnderlyingType(t)!=null) ? t : source.GetType();
    }
  }
}

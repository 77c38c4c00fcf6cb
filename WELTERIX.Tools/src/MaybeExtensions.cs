/*
 * Wraps a value in MayBe, giving None for null and a filled MayBe otherwise.
 */
using WELTERIX.Tools;

namespace WELTERIX.Tools
{
	public static class MaybeExtensions
	{
		public static MayBe<T> ToMayBe<T>(T value)
		{
			if (value == null)
			{
				return MayBe<T>.None();
			}
			else
			{
				return new MayBe<T>(value);
			}
		}
	}
}

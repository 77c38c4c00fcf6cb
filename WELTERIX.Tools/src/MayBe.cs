namespace WELTERIX.Tools
{
	/// <summary>
	/// A value that may be missing: None() holds nothing, the constructor holds the value given.
	/// </summary>
	public struct MayBe<T>
	{
		public MayBe(T value)
		{
			HasValue = true;
			Value = value;
		}

		public bool HasValue { get; }

		public T Value { get; }

		public static MayBe<T> None()
		{
			return new MayBe<T>();
		}
	}
}

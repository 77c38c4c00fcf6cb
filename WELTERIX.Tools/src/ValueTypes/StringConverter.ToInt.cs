namespace WELTERIX.Tools.ValueTypes
{
    public static partial class StringConverter
    {
        /// <summary>
        /// Reads the text as an integer; text that is not one throws.
        /// </summary>
        public static int ToInt(this string str)
        {
            return int.Parse(str);
        }
    }
}

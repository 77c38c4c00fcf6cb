namespace WELTERIX.Tools.RegEx
{
    public static class RegExPatterns
    {
        public static class Emails
        {
            public static string Single = @"^[^\s@]+@[^\s@]+\.[^\s@]+$";

            /// <summary>
            /// Each address may be preceded by an optional semicolon then an optional comma, so
            /// separators in the order ",;" do not match.
            /// </summary>
            public static string Multiple_CommaOrSemiColon = @"^(\s*;?,?\s*[^\s@]+@[^\s@]+\.[^\s@]+)+\s*$";
        }

        /// <summary>
        /// Only text regex
        /// </summary>
        public static class Text
        {
            public static string Length(int min, int max)
            {
                // Braces are doubled to emit literal ones, so Length(2, 5) gives ^[\s\S]{2,5}$.
                return $@"^[\s\S]{{{min},{max}}}$";
            }

            /// <summary>
            /// Not anchored at the end, so it matches when only the first character is allowed.
            /// </summary>
            public static string AnyText = @"^[\w\s_!$]";

            public static string ValidUIText = @"^[\w\s.,!()+=`,@$#%*-]+$";
            
        }

        /// <summary>
        /// Only number regex
        /// </summary>
        public static class Numbers
        {
            public static string Integer = @"\d+"; // You can use ^\d+$ if number alone OR \d+ if a part number
        }

    }
}

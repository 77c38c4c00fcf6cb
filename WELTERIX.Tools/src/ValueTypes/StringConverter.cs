/*
 * Reduces a string to its letters and whitespace, dropping digits, punctuation and symbols while
 * keeping the remaining characters in order.
 */
using System;
using System.Linq;

namespace WELTERIX.Tools.ValueTypes
{
    public static partial class StringConverter
    {
        public static string LetterCharsOnly(string str)
        {
            return new string(str.ToCharArray() 
                                       .Where(x => Char.IsLetter(x) || Char.IsWhiteSpace(x))
                                       .ToArray());
        }
    }
}

/*
 * Holds a validation outcome: the error messages, copied into a list, and a flag that is true only
 * when there are none.
 */
using System.Collections.Generic;
using System.Linq;

namespace WELTERIX.Tools.Validation2
{
    public struct ValidationResult
    {
        internal ValidationResult(IEnumerable<string> errors)
        {
            IsValid = !errors.Any();
            Errors = errors.ToList();
        }

        public bool IsValid { get; }

        public IEnumerable<string> Errors { get; }
    }
}

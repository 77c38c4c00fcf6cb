/*
 * Runs every stored check function against an item and collects the messages they return; the
 * nested builder subclass appends checks and returns itself typed as a plain validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELTERIX.Tools.Validation
{
    public class Validator<T>
    {
        public List<string> Validate(T item)
        {
            return validations
                .Select(v => v(item))
                .Where(s => s != string.Empty)
                .ToList();
        }

        protected List<Func<T, string>> validations = new List<Func<T, string>>();

        public class Builder<T2> : Validator<T2>
        {
            public void Add(Func<T2, string> validation)
            {
                validations.Add(validation);
            }

            public Validator<T2> AsValidator()
            {
                return this;
            }
        }
    }
}

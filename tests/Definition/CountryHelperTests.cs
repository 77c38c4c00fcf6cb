/*
 * Checks CountryHelper's ISO 3166-1 lookups for Country_Values: two- and three-letter codes and
 * short names, the exceptions for values with no case, and that every country's codes parse back
 * to the same enum value.
 */
using System;
using System.Linq;
using WELTERIX.Definition;
using Xunit;

namespace JetAdvice.Tests.Definition
{
    public class CountryHelperTests
    {
        [Fact]
        public void LooksUpCodesAndShortName()
        {
            Assert.Equal("DE", CountryHelper.GetCountryISO_3166_1_Alpha2(Country_Values.Germany));
            Assert.Equal("DEU", CountryHelper.GetCountryISO_3166_1_Alpha3(Country_Values.Germany));
            Assert.Equal("Côte d'Ivoire", CountryHelper.GetCountryISO_3166_1_ShortName(Country_Values.CôtedIvoire));
            // _NotDefined has the short name N/A but no codes; the next test shows that both code
            // lookups throw for it.
            Assert.Equal("N/A", CountryHelper.GetCountryISO_3166_1_ShortName(Country_Values._NotDefined));
        }

        [Fact]
        public void ValueWithoutCaseThrows()
        {
            Assert.Throws<NotImplementedException>(() => CountryHelper.GetCountryISO_3166_1_Alpha2(Country_Values._NotDefined));
            Assert.Throws<NotImplementedException>(() => CountryHelper.GetCountryISO_3166_1_Alpha3(Country_Values._NotDefined));
            // A number outside the enum throws as well.
            Assert.Throws<NotImplementedException>(() => CountryHelper.GetCountryISO_3166_1_ShortName((Country_Values)9999));
        }

        // The enum gives each country's codes as its alias names, so every lookup must name the same value.
        [Fact]
        public void EveryCountryCodeMatchesItsEnumAlias()
        {
            // Aliases share values, so GetValues lists a value once per name; Distinct makes each
            // country checked once.
            var wrong = Enum.GetValues(typeof(Country_Values)).Cast<Country_Values>().Distinct()
                .Where(v => v != Country_Values._NotDefined)
                .Where(v =>
                {
                    string a2 = CountryHelper.GetCountryISO_3166_1_Alpha2(v), a3 = CountryHelper.GetCountryISO_3166_1_Alpha3(v);
                    // For Germany, both DE and DEU must parse back to Germany. Failing values are
                    // kept as numbers, so the assertion message lists them.
                    return a2.Length != 2 || a3.Length != 3 || CountryHelper.GetCountryISO_3166_1_ShortName(v).Length == 0
                        || (Country_Values)Enum.Parse(typeof(Country_Values), a2) != v
                        || (Country_Values)Enum.Parse(typeof(Country_Values), a3) != v;
                })
                .Select(v => (int)v).ToList();
            Assert.Empty(wrong);
        }
    }
}

/*
 * Collects unit checks for the validation, string, URI, XML, regex, Maybe and reflection helpers.
 * Each check pins how a helper treats null, empty or boundary input.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using WELTERIX.Tools;
using WELTERIX.Tools.Reflection;
using P = WELTERIX.Tools.RegEx.RegExPatterns;
using WELTERIX.Tools.Validation;
using WELTERIX.Tools.Validation2;
using WELTERIX.Tools.ValueTypes;
using Xunit;

namespace JetAdvice.Tests.Tools
{
    public class ValueTests
    {
        [Fact]
        public void ValidatorBuilderRunsEveryRule()
        {
            var builder = new Validator<string>.Builder<string>();
            builder.Add(s => s.Length > 3 ? "too long" : string.Empty);
            // The validator is taken before the second rule is added, yet it still runs that rule,
            // so it reads the builder's live rule list. An empty string counts as a pass.
            var validator = builder.AsValidator();
            builder.Add(s => s.Contains("@") ? string.Empty : "no @");

            // abcd fails both rules: its length of 4 is over 3, and it has no @.
            Assert.Equal(new[] { "too long", "no @" }, validator.Validate("abcd"));
            Assert.Empty(validator.Validate("a@"));
        }

        [Fact]
        public void ValidationResultIsValidOnlyWithoutErrors()
        {
            // The constructor is non-public, so it is reached through reflection.
            ValidationResult Make(IEnumerable<string> list) => (ValidationResult)Activator.CreateInstance(typeof(ValidationResult),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { list }, null);

            var errors = new List<string> { "bad" };
            var result = Make(errors);
            // Adding to the list after construction leaves the result unchanged, because the
            // errors were copied.
            errors.Add("later");
            Assert.False(result.IsValid);
            Assert.Equal(new[] { "bad" }, result.Errors);
            Assert.True(Make(new string[0]).IsValid);
        }

        [Fact]
        public void LetterCharsOnlyKeepsLettersAndWhiteSpace()
        {
            // Letters, accented ones included, and whitespace such as the tab stay; digits, the
            // hyphen and punctuation go.
            Assert.Equal("Ab cé\t", StringConverter.LetterCharsOnly("A1b c-é\t!"));
        }

        [Fact]
        public void UriHelperSubDomainAndEscaping()
        {
            // The subdomain is every label left of the last two. A bare two-label host or an IP
            // address gives null.
            Assert.Equal("a.b", new Uri("http://a.b.example.com/x").GetSubDomain());
            Assert.Null(new Uri("http://example.com/").GetSubDomain());
            Assert.Null(new Uri("http://127.0.0.1/").GetSubDomain());
            Assert.Equal("a%20b%26c", "a b&c".EscapeString());
            // Unescaping repeats until nothing changes: %252520 becomes %2520, then %20, then a
            // space.
            Assert.Equal("a b", "a%252520b".UnescapeString());
        }

        public class Part
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void XElementRoundTrip()
        {
            var x = new Part { Name = "toner", Count = 2 }.ToXElement();
            Assert.Equal("Part", x.Name.LocalName);
            Assert.Equal("toner", x.Element("Name").Value);

            var back = x.FromXElement<Part>("Part");
            Assert.Equal("toner", back.Name);
            Assert.Equal(2, back.Count);
            // A root name other than the element's own makes deserialisation fail with
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => x.FromXElement<Part>("Other"));

            // one serializer for a type and root name, not a new assembly a call
            int loaded = AppDomain.CurrentDomain.GetAssemblies().Length;
            // Thirty calls may add fewer than ten assemblies; a serializer built on every call
            // would exceed that.
            for (int i = 0; i < 30; i++)
                x.FromXElement<Part>("Part");
            Assert.True(AppDomain.CurrentDomain.GetAssemblies().Length < loaded + 10);
        }

        [Fact]
        public void RegExPatternsMatch()
        {
            Assert.Matches(P.Emails.Single, "a@b.c");
            Assert.DoesNotMatch(P.Emails.Single, "a b@c.d");
            Assert.Matches(P.Emails.Multiple_CommaOrSemiColon, "a@b.c; d@e.f,g@h.i");
            Assert.DoesNotMatch(P.Emails.Multiple_CommaOrSemiColon, "a@b.c d");
            // Length builds an anchored pattern that accepts any characters, newlines included,
            // within the bounds.
            Assert.Equal(@"^[\s\S]{2,5}$", P.Text.Length(2, 5));
            Assert.DoesNotMatch(P.Text.Length(2, 5), "abcdef");
            Assert.Matches(P.Text.ValidUIText, "Toner (black), 50%");
            Assert.DoesNotMatch(P.Text.ValidUIText, "<b>");
            // Integer finds the first run of digits inside larger text.
            Assert.Equal("42", Regex.Match("HP 42x", P.Numbers.Integer).Value);
        }

        [Fact]
        public void TruncateCutsAtMaxLength()
        {
            Assert.Equal("abc", "abcdef".Truncate(3));
            Assert.Equal("ab", "ab".Truncate(3));
            // A null string truncates to empty rather than null.
            Assert.Equal(string.Empty, ((string)null).Truncate(3));
        }

        [Fact]
        public void ToMayBeIsNoneOnlyForNull()
        {
            Assert.False(MaybeExtensions.ToMayBe<string>(null).HasValue);
            Assert.False(MaybeExtensions.ToMayBe<int?>(null).HasValue);
            // Zero still counts as a value; only null gives none.
            var some = MaybeExtensions.ToMayBe(0);
            Assert.True(some.HasValue);
            Assert.Equal(0, some.Value);
        }

        [Fact]
        public void GetRealTypeGivesRuntimeTypeUnlessNullOrNullable()
        {
            object text = "x";
            Assert.Equal(typeof(string), text.GetRealType());
            Assert.Equal(typeof(object), ((object)null).GetRealType());
            int? n = 5;
            // A nullable keeps its Nullable type rather than becoming plain int, and null gives
            // object.
            Assert.Equal(typeof(int?), n.GetRealType());
        }
    }
}

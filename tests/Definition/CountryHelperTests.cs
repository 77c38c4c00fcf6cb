using Xunit;

namespace JetAdvice.Tests.Definition
{
    public class CountryHelperTests
    {
        [Fact]
        public void Placeholder() { Assert.True(true); }
    }
}

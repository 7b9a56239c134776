/*
 * Checks that session IDs get a space before each three-digit group counted from the right, and
 * that empty or blank text passes unchanged.
 */
using ContactTechnicalSupport.CommonHelp;
using Xunit;

namespace ContactTechnicalSupport.Tests
{
    public class StringFormatTests
    {
        [Theory]
        [InlineData("123456789", "123 456 789")]
        [InlineData("1234567", "1 234 567")]
        [InlineData("12345", "12 345")]
        [InlineData("", "")]
        [InlineData("   ", "   ")]
        public void FormatSessionIDGroupsDigitsInThreesFromTheRight(string sessionID, string expected)
        {
            Assert.Equal(expected, StringFormat.FormatSessionID(sessionID));
        }
    }
}

using System;
using System.Collections.Generic;
using Xunit;

namespace Tests.SharedCode
{
    // Imported inside the namespace so the library's types win over the game's global types of
    // the same name (BuildHelper, SystemArguments).
    using global::SharedCode;

    public class HelperRuleTests
    {
        [Theory]
        [InlineData(new[] { "app", "--Mode", "fast", "--dry" }, "mode", "fast")]
        [InlineData(new[] { "app", "--Mode", "fast", "--dry" }, "DRY", "true")]
        [InlineData(new[] { "app", "--dry", "--mode", "fast" }, "dry", "true")]
        [InlineData(new[] { "--skipped", "plain", "--mode", "a", "--mode", "b" }, "mode", "b")]
        [InlineData(new[] { "--skipped", "plain", "--mode", "a", "--mode", "b" }, "skipped", null)]
        public void SystemArguments_Parse_ReadsDoubleDashSwitches(string[] args, string key, string expected)
        {
            var parsed = SystemArguments.Parse(args);

            Assert.Equal(expected, parsed.GetValueOrDefault(key));
            Assert.DoesNotContain("plain", parsed.Keys);
        }

        [Fact]
        public void SystemArguments_GetArgFor_ReadsThisProcessArguments()
        {
            // Any process running the tests has at least "<host> <switch> <value>" (the test host
            // is started with --port, --role and so on).
            string[] args = Environment.GetCommandLineArgs();

            Assert.Equal(args[^1], SystemArguments.GetArgFor(args[^2]));
            Assert.Equal("fallback", SystemArguments.GetArgFor("--no-such-switch", "fallback"));
        }

        [Theory]
        [InlineData("2024-05-06", "2024-05-03")] // Monday gives Friday
        [InlineData("2024-05-05", "2024-05-03")] // Sunday gives Friday
        [InlineData("2024-05-08", "2024-05-07")] // Wednesday gives Tuesday
        public void DateTimeHelper_GetPreviousWorkday_SkipsWeekends(string date, string expected)
        {
            Assert.Equal(DateTime.Parse(expected), DateTimeHelper.GetPreviousWorkday(DateTime.Parse(date)));
        }

        [Theory]
        [InlineData("2024-05-05 13:30", "2024-04-29")] // Sunday goes back to Monday
        [InlineData("2024-05-06 13:30", "2024-05-06")] // Monday stays, at midnight
        public void DateTimeExtension_StartOfWeek_GoesBackToMidnightOfFirstDay(string date, string expected)
        {
            Assert.Equal(DateTime.Parse(expected), DateTime.Parse(date).StartOfWeek(DayOfWeek.Monday));
        }

        [Theory]
        [InlineData("abcdef", 3, "abc")]
        [InlineData("abc", 3, "abc")]
        [InlineData(null, 3, null)]
        public void StringExtension_Truncate_CutsOnlyLongerStrings(string text, int maxLength, string expected)
        {
            Assert.Equal(expected, text.Truncate(maxLength));
        }

        [Theory]
        [InlineData(new[] { 7, 8, 9 }, -1, 2)] // negative wraps to the last index
        [InlineData(new[] { 7, 8, 9 }, 3, 0)]  // past the end wraps to the first
        [InlineData(new[] { 7, 8, 9 }, 1, 1)]
        [InlineData(null, 1, 0)]
        public void ArrayExtension_ValidateIndex_WrapsOutOfRangeIndexes(int[] array, int index, int expected)
        {
            Assert.Equal(expected, array.ValidateIndex(index));
        }

        [Theory]
        [InlineData(new[] { 1, 2, 3 }, new[] { 1, 5 }, 2)]
        [InlineData(new[] { 1 }, new[] { 1, 2, 3 }, 2)]
        [InlineData(new[] { 1, 2 }, new[] { 1, 2 }, 0)]
        public void ArrayExtension_GetCompareContentCount_CountsMismatchesAndLengthDifference(int[] source, int[] other, int expected)
        {
            Assert.Equal(expected, source.GetCompareContentCount(other));
            Assert.Equal(expected == 0, source.CompareContent(other));
        }
    }
}

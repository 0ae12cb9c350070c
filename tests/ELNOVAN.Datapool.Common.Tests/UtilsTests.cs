/*
 * Pins down the lenient converters in Utils. Each one reads text or a database value and returns
 * the given default, instead of throwing, when the input is null, DBNull, empty or in the wrong
 * format.
 */
using System;
using ELNOVAN.Datapool.Common;
using Xunit;

namespace ELNOVAN.Datapool.Common.Tests
{
    public class UtilsTests
    {
        [Theory]
        [InlineData(" 42 ", 42)]
        [InlineData("4.2", -1)]
        [InlineData("abc", -1)]
        [InlineData(null, -1)]
        public void GetInt32_reads_whole_numbers_else_default(string text, int expected)
        {
            // The text is trimmed before parsing, so " 42 " gives 42. A decimal point, letters or
            // null all give the default -1.
            Assert.Equal(expected, Utils.GetInt32(text, -1));
        }

        [Theory]
        [InlineData("1234.50", "1234.50")]
        [InlineData("-0.5", "-0.5")]
        [InlineData("12,5", "0")]
        [InlineData("", "0")]
        public void GetDecimal_reads_a_decimal_point_whatever_the_culture(string text, string expected)
        {
            // Expected values are parsed with the invariant culture, so the test does not depend
            // on the machine's culture. "12,5" uses a comma and therefore falls back to 0.
            Assert.Equal(decimal.Parse(expected, System.Globalization.CultureInfo.InvariantCulture), text.GetDecimal(0));
        }

        [Fact]
        public void Row_values_fall_back_on_DBNull()
        {
            // DBNull, as read from a data row, gives the default, and a boxed int is read back as
            // the long 5.
            Assert.Equal(7, Utils.GetInt32(DBNull.Value, 7));
            Assert.Equal(5L, Utils.GetLong((object)5, 0));
            Assert.Equal("x", Utils.GetString(DBNull.Value, "x", true));
        }

        [Theory]
        [InlineData("'1'020' ", "1020")]
        [InlineData("   ", "-")]
        public void GetString_drops_apostrophes_and_gives_default_when_empty(string text, string expected)
        {
            // Apostrophes used as thousands separators are removed, so "'1'020' " becomes "1020".
            // A blank text trims to empty and gives the default "-".
            Assert.Equal(expected, text.GetString("-", trim: true, removeApostropheCharacter: true));
        }

        [Theory]
        [InlineData("1", true)]
        [InlineData("0", false)]
        [InlineData("True", true)]
        [InlineData("", true)]
        public void GetBool_reads_flags_and_numbers(string text, bool expected)
        {
            // "1" and "True" read as true and "0" as false; empty text gives the default, which is
            // true here.
            Assert.Equal(expected, Utils.GetBool(text, true));
        }

        [Fact]
        public void GetDateTimeNullable_reads_swiss_dates_and_gives_null_when_empty()
        {
            // Dates are read day first: 31.12.2023 08:30:00 is 31 December 2023 at 8:30.
            Assert.Equal(new DateTime(2023, 12, 31, 8, 30, 0), Utils.GetDateTimeNullable("31.12.2023 08:30:00"));
            Assert.Null(Utils.GetDateTimeNullable(""));
        }

        [Theory]
        [InlineData("1020", true)]
        [InlineData("1020.1", true)]
        [InlineData("10-20", false)]
        [InlineData("", false)]
        public void Account_numbers_hold_digits_and_decimal_points_only(string konto, bool expected)
        {
            // Only digits and '.' are accepted: "1020.1" passes, while the hyphen in "10-20"
            // fails, and empty text fails too.
            Assert.Equal(expected, Utils.IsWholeNumberAndDecimalPoint(konto));
        }
    }
}

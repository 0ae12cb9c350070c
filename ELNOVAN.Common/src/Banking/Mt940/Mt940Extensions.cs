/*
 * Helper extensions that the MT940 types use to read field values from their entry dictionaries
 * and to turn balance text into nullable decimals. Missing keys, empty text and unparsable numbers
 * give null instead of an exception.
 */
using System.Collections.Generic;
using System.Globalization;

namespace ELNOVAN.Common.Banking.Mt940
{
    public static class Mt940Extensions
    {
        #region Methods

        public static string GetValue(this Dictionary<string, string> entries, string key)
        {
            // A missing key gives null instead of KeyNotFoundException, which lets the balance
            // getters fall back to an alternate field.
            if (!entries.ContainsKey(key))
            {
                return null;
            }

            return entries[key];
        }

        public static decimal? GetDecimalWithCurrency(this string value)
        {
            //14x15d "CURRENCY" Amount
            //The structure of the field is:
            //C    =>  Balance Flag         => mantadory
            //   =>  Date                => optional
            //       =>  Currency Code        => mantadory
            //          => Amount in
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // Only the CHF marker is searched. Example: "C230101CHF1234,56" finds CHF at index 7,
            // takes "1234,56" from index 10, and gets 1234.56. Without CHF, pos is -1 and the
            // substring starts at index 2.
            int pos = value.IndexOf("CHF", System.StringComparison.Ordinal);
            return GetDecimal(value.Substring(pos + 3));
        }

        public static decimal? GetDecimal(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            decimal parsedValue;
            // With the de-DE culture a comma is the decimal separator and a dot is grouping, so
            // "1234,56" parses as 1234.56. NumberStyles.Any also accepts signs, currency symbols
            // and surrounding whitespace.
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Any, new CultureInfo("de-DE"), out parsedValue))
            {
                return parsedValue;
            }

            return null;
        }

        #endregion
    }
}

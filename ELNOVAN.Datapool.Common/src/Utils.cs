using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ELNOVAN.Datapool.Common
{
    /// <summary>
    /// Umwandlungen der empfangenen Textfelder und DataRow-Werte. Ein fehlender (null, DBNull) oder
    /// nicht lesbarer Wert ergibt den Standardwert. Zahlen werden kulturunabhängig gelesen
    /// (Dezimalpunkt), damit das Ergebnis nicht von den Einstellungen des Servers abhängt.
    /// </summary>
    public static class Utils
    {
        private static readonly Regex s_WholeNumberAndDecimalPoint = new Regex(@"^[0-9.]+$");

        public static string GetString(this object value, string defaultvalue = "", bool trim = false, bool removeApostropheCharacter = false)
        {
            if (value == null || value is DBNull)
            {
                return defaultvalue;
            }

            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (removeApostropheCharacter)
            {
                text = text.Replace("'", string.Empty);
            }
            if (trim)
            {
                text = text.Trim();
            }

            // Ein leerer Text ergibt den Standardwert.
            return text.Length == 0 ? defaultvalue : text;
        }

        public static int GetInt32(this object value, int defaultvalue = 0)
        {
            int result;
            if (value is string)
            {
                return int.TryParse(((string)value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultvalue;
            }
            return (int)GetConverted(value, defaultvalue, v => Convert.ToInt32(v, CultureInfo.InvariantCulture));
        }

        public static long GetLong(this object value, long defaultvalue = 0)
        {
            long result;
            if (value is string)
            {
                return long.TryParse(((string)value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultvalue;
            }
            return (long)GetConverted(value, defaultvalue, v => Convert.ToInt64(v, CultureInfo.InvariantCulture));
        }

        public static decimal GetDecimal(this object value, decimal defaultvalue = 0)
        {
            decimal result;
            if (value is string)
            {
                return decimal.TryParse(((string)value).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultvalue;
            }
            return (decimal)GetConverted(value, defaultvalue, v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Liest "true"/"false" oder eine Zahl (0 = false, sonst true).
        /// </summary>
        public static bool GetBool(this object value, bool defaultvalue = false)
        {
            string text = GetString(value, string.Empty, true);
            bool result;
            if (bool.TryParse(text, out result))
            {
                return result;
            }
            long number;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number != 0;
            }
            return defaultvalue;
        }

        /// <summary>
        /// Liest ein Datum im Schweizer Format (dd.MM.yyyy [HH:mm:ss]) oder kulturunabhängig;
        /// ein leerer oder nicht lesbarer Wert ergibt null.
        /// </summary>
        public static DateTime? GetDateTimeNullable(this object value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            string text = GetString(value, string.Empty, true);
            DateTime result;
            if (DateTime.TryParse(text, CultureInfo.GetCultureInfo("de-CH"), DateTimeStyles.None, out result)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// True, wenn der Text nur aus Ziffern und Dezimalpunkten besteht (z.B. eine Kontonummer
        /// "1020" oder "1020.1"); ein leerer Text ist keine Nummer.
        /// </summary>
        public static bool IsWholeNumberAndDecimalPoint(string value)
        {
            return value != null && s_WholeNumberAndDecimalPoint.IsMatch(value);
        }

        private static object GetConverted(object value, object defaultvalue, Func<object, object> convert)
        {
            if (value == null || value is DBNull)
            {
                return defaultvalue;
            }
            try
            {
                return convert(value);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }
    }
}

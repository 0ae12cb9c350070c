/*
 * Builds a specific culture from the given name, or de-CH when the name is null or empty. It then
 * forces dot decimal separators, apostrophe group separators and a dd.MM.yyyy short date. Finally
 * it installs that culture as the process-wide default and on the calling thread.
 */
using System.Globalization;
using System.Threading;

namespace ELNOVAN.Common.Helper
{
    public static class LanguageHelper
    {
        public static void SetCulture(string currentCulture)
        {
            var cultureInfo = !string.IsNullOrEmpty(currentCulture)
                ? CultureInfo.CreateSpecificCulture(currentCulture)
                : CultureInfo.CreateSpecificCulture("de-CH");

            cultureInfo.NumberFormat.CurrencyDecimalSeparator = ".";
            cultureInfo.NumberFormat.CurrencyGroupSeparator = "'";
            cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            cultureInfo.NumberFormat.NumberGroupSeparator = "'";
            cultureInfo.NumberFormat.PercentDecimalSeparator = ".";
            cultureInfo.NumberFormat.PercentGroupSeparator = "'";
            cultureInfo.DateTimeFormat.DateSeparator = ".";
            cultureInfo.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";

            // The defaults only cover threads that have not set their own culture, so the calling
            // thread is also set explicitly below.
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            Thread.CurrentThread.CurrentCulture = cultureInfo;
        }
    }
}

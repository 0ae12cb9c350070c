using ELNOVAN.Common;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Cashbook.Converters
{
    /// <summary>
    /// Converter to check if account is not null and has an account number longer than three characters.
    /// </summary>
    public class AccountConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Converts the given value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The given value back.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the account through unchanged; only the way back filters.
            return value;
        }

        /// <summary>
        /// Converts the given value back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The given account if it is not null and its account number is longer than three characters, null otherwise.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var account = value as IAccount;

            // Accounts whose number has three characters or fewer convert back to null, so the
            // bound source is cleared instead of taking them. KontoNr must not be null here, or
            // the length check throws.
            if (account != null && account.KontoNr.Length > 3)
            {
                return account;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension without a
        /// resource entry.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}

using ELNOVAN.Common;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Cashbook.Converters
{
    /// <summary>
    /// Converter for getting binded <see cref="BuchungVorlage.Buchungssatz" /> in FinanceAccountCashbook view.
    /// </summary>
    [ValueConversion(typeof(BuchungVorlage), typeof(BuchungVorlage))]
    public class BookingTemplateEntryConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Converts the given <see cref="BuchungVorlage" />.
        /// </summary>
        /// <param name="value">The <see cref="BuchungVorlage"/>.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// null if binded <see cref="BuchungVorlage.IsNew"/> is set to true
        /// or the given <see cref="BuchungVorlage"/> otherwise.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bookingTemplateEntry = value as BuchungVorlage;
            // A template still marked new is shown as no selection, so an unsaved placeholder row
            // never becomes the selected booking template.
            if (bookingTemplateEntry != null && bookingTemplateEntry.IsNew)
                return null;

            return value;
        }

        /// <summary>
        /// Converts the given <see cref="BuchungVorlage" />.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The given <see cref="BuchungVorlage" />.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back does not filter, so whatever the control selects reaches the source
            // unchanged.
            return value;
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}

/*
 * Gives editable fields an antique-white background and read-only ones a transparent one, driven
 * by a boolean read-only flag. The converter is one-way and, as a MarkupExtension returning
 * itself, can be written inline in XAML.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    public class IsReadonlyToColorConverter : MarkupExtension, IValueConverter
    {
        #region Implemented Interfaces

        #region MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an actual bool false yields the highlight. True, null and non-bool values all
            // give Transparent, so an unset flag renders like read-only.
            if (value is bool)
            {
                bool _isReadonly = (bool)value;

                if (!_isReadonly)
                {
                    return Brushes.AntiqueWhite;
                }
            }

            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }
}

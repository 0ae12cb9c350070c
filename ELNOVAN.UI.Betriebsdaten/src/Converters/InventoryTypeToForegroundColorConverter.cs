/*
 * Chooses a text brush from an InventoryType value: blue for no entries, green for entries, and
 * black for anything else.
 */
using ELNOVAN.UI.Betriebsdaten.Model;
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    public class InventoryTypeToForegroundColorConverter : MarkupExtension, IValueConverter
    {
        #region Implemented Interfaces

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type test keeps null and non-enum values away from the cast. Like enum values
            // without a case, they fall through to the black default.
            if (value is InventoryType)
            {
                switch ((InventoryType)value)
                {
                    case InventoryType.NoEntries:
                        // Brushes members are shared frozen brushes, so returning them from every
                        // conversion creates no new brush objects.
                        return Brushes.Blue;
                    case InventoryType.WithEntries:
                        return Brushes.Green;
                }
            }

            return Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion

        #endregion
    }
}

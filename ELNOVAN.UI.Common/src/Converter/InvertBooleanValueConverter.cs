using System;
using System.Globalization;
using System.Windows.Data;

namespace ELNOVAN.UI.Common.Converter
{
    /// <summary>
    /// Binds a control to the opposite of a bool (e.g. enabled while something is not set); a value
    /// that is not a bool passes unchanged.
    /// </summary>
    public class InvertBooleanValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag ? !flag : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag ? !flag : value;
        }
    }
}

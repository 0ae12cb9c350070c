using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters.Divisors
{
    /// <summary>
    /// Picks a .NET numeric format string for the divisor's Wert: "n0" shows 1234.5 as "1,235" in
    /// en-US, "n1" as "1,234.5".
    /// </summary>
    public class DivisorEditBaseDecimalConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var divisor = value as AtEigenschaft;
            if (divisor != null)
            {
                // Only 0 and 1 choose fewer decimals; any other Wert, or a value that is no
                // AtEigenschaft, gets two.
                if (divisor.Wert.GetInt32() == 0)
                    return "n0";
                else if (divisor.Wert.GetInt32() == 1)
                    return "n1";
                else
                    return "n2";
            }
            return "n2";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}

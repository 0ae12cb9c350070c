using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters.Divisors
{
    public class DivisorUnitConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Filled on the first Convert with the language and year current then, and reused for
        /// every later call on this instance.
        /// </summary>
        private List<AtEigenschaft> Units = null;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int? divisorUnit = null;

            if (Units == null)
            {
                Units = AtEigenschaftHelper.GetDivisorUnits(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear);
            }

            // Unboxing accepts only null or a boxed int; any other type throws
            // InvalidCastException.
            divisorUnit = (int?)value;
            if (Units != null)
            {
                // Lifted comparison: null and negatives fail both tests. Zero shows as empty, and
                // null, negatives and unknown codes come back unchanged.
                if (divisorUnit > 0)
                {
                    var divisorUnitFound = Units.FirstOrDefault(c => c.ElementCode == divisorUnit);
                    if (divisorUnitFound != null)
                    {
                        return divisorUnitFound.Text;
                    }
                }
                else if (divisorUnit == 0)
                {
                    return string.Empty;
                }
            }

            return value;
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

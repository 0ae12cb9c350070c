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
    public class DivisorTypeConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Loaded on the first Convert with the language and year current then, and reused for
        /// every later call on this instance.
        /// </summary>
        private List<AtEigenschaft> DivisorTypes = null;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int? divisorType = null;

            if (DivisorTypes == null)
            {
                DivisorTypes = AtEigenschaftHelper.GetDivisorTypes(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear);
            }

            // Unboxing accepts only null or a boxed int; any other type throws
            // InvalidCastException.
            divisorType = (int?)value;
            if (DivisorTypes != null)
            {
                // Lifted comparison: null and negatives fail both tests. Zero shows as empty, and
                // null, negatives and unknown codes return the value unchanged.
                if (divisorType > 0)
                {
                    var divisorTypeFound = DivisorTypes.FirstOrDefault(c => c.ElementCode == divisorType);
                    if (divisorTypeFound != null)
                    {
                        return divisorTypeFound.Text;
                    }
                }
                else if (divisorType == 0)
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

        /// <summary>
        /// Each XAML use creates its own instance, so each has its own cached list.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}

using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters.Divisors
{
    public class DivisorReadOnlyConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The global farm-data lock or the static flag makes every field read-only, whatever
            // the bound value.
            if (SecurityUserCache.Current.FarmdataLocked || DivisorEditBaseViewModel.IsDivisorFromDaldaRiaStatic)
                return true;

            var att = value as ELNOVAN.Common.Betriebsdaten.AtEigenschaft;
            if (att != null)
            {
                // A ZusatzText of -1 marks this one entry read-only; any other value, or a
                // non-AtEigenschaft value, leaves it editable.
                if (att.ZusatzText.GetInt32() == -1)
                {
                    return true;
                }
                return false;
            }
            return false;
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

using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters.Divisors
{
    public class DivisorIsEnabledConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (SecurityUserCache.Current.FarmdataLocked || DivisorEditBaseViewModel.IsDivisorFromDaldaRiaStatic)
                return false;

            if (value != null)
            {
                var bezieht = 0;
                var att = value as ELNOVAN.Common.Betriebsdaten.AtEigenschaft;
                if (att.BezugsTyp != 0)
                {
                    if (att.BezugsTyp == (int)BetriebsdatenExtensions.DataType.Unit)
                    {
                        if (att.BezugsElementCode != 0)
                        {
                            if (att.BezugsElementCode != null)
                            {
                                bezieht = att.BezugsElementCode.Value;
                            }
                        }
                    }
                }

                if (att.ZusatzText.GetInt32() == -1)
                {
                    bezieht = (att.BezugsElementCode != 0 ? att.BezugsElementCode : 0).GetInt32();
                }
                else if (att.ElementCode == 1)
                {
                    bezieht = 19;
                }

                if (bezieht != 0)
                    return false;

                return true;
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

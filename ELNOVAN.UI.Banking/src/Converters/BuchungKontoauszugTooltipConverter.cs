/*
 * One-way WPF converter that picks a tooltip text by the runtime type of the bound item. A Buchung
 * gets the booking tooltip, a ZahlungBuchung gets the star tooltip, and anything else gets null.
 * ProvideValue returns the instance, so it can be used inline in XAML.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using ELNOVAN.Common;
using ELNOVAN.Common.Banking;

namespace ELNOVAN.UI.Banking.Converters
{
  public class BuchungKontoauszugTooltipConverter : System.Windows.Markup.MarkupExtension, IValueConverter
  {
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is Buchung)
      {
        return Localization.BankingLocalization.KontoabgleichBuchungTooltip;
      }
      else if (value is ZahlungBuchung)
      {
        return Localization.BankingLocalization.KontoabgleichSternTooltip;
      }
      else
      {
        return null;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new System.NotSupportedException();
    }
  }
}

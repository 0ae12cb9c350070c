/*
 * Multi-value WPF converter that returns true when two bound Bankenstamm values have the same
 * BankenstammID, so a row can show as checked when it matches the current selection. ProvideValue
 * returns the instance itself, so XAML can use the converter inline without a resource.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using ELNOVAN.Common.Banking;

namespace ELNOVAN.UI.Banking.Converters
{
  public class BankenstammIdToSelectedConverter : System.Windows.Markup.MarkupExtension, IMultiValueConverter
  {
    #region IMultiValueConverter Members

    /// <summary>
    /// True if Bankenstamm is selected --> Convert to Checked
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Anything other than exactly two Bankenstamm values, including a null or unset binding
      // value, gives false instead of throwing.
      if (values.Length == 2 && values[0] is Bankenstamm && values[1] is Bankenstamm)
      {
        Bankenstamm row = (values[0] as Bankenstamm);
        Bankenstamm selected = (values[1] as Bankenstamm);

        return row.BankenstammID == selected.BankenstammID;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// One way binding
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new System.NotSupportedException();
    }

    #endregion IMultiValueConverter Members

    #region MarkupExtension override

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    #endregion MarkupExtension override
  }
}

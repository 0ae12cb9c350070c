/*
 * Adds one full-width, Auto-height row showing the bound InfoText when it is not blank, at the
 * next free row index. Returns true only when that row was added, and leaves the grid unchanged
 * otherwise.
 */
using ELNOVAN.Common.NovaPrivateService;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Label = Telerik.Windows.Controls.Label;

namespace ELNOVAN.UI.Banking.Views.ClxNova
{
  public static class MetaPageCtrlHelper
  {
    public static bool CreateInfoTextLabel<TMetaDataType>(TMetaDataType md, Grid grd) where TMetaDataType : ELNOVAN.Common.Banking.ClxNova.IMetaDataInfoField
    {

      var iRow = grd.RowDefinitions.Count;

      if (!string.IsNullOrWhiteSpace(md.InfoText)) {
        grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

        var label = new Label() { };
        grd.Children.Add(label);
        Grid.SetRow(label, iRow);
        // A span of 5 is clamped by WPF to the grid's actual column count.
        Grid.SetColumnSpan(label, 5);
        var binding = new Binding(nameof(md.InfoText)) { Source = md };
        label.SetBinding(ContentControl.ContentProperty, binding);
        return true;
      } else {
        return false;
      }
    }

  }
}

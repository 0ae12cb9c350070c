/*
 * MetaDataViewer renders a MetaDataPageDTO as a read-only form in a three-column Grid: a 200-wide
 * caption column, a 10-pixel gap and a 300-wide value column. Setting the attached MetaPage
 * property on a MetaDataViewer runs InitAsync, which builds a new grid, optionally adds a title
 * row, then awaits AcceptAsync on each item with this viewer as visitor. Each Handle method
 * appends its Auto-height rows at index RowDefinitions.Count, so rows follow item order and nested
 * groups flatten into the same grid. The finished grid becomes Content and the page becomes
 * DataContext.
 */
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Label = Telerik.Windows.Controls.Label;

namespace ELNOVAN.UI.Banking.Views.ClxNova
{
  /// <summary>
  /// Every visitor method in this class returns 0; the Grid argument is the shared sink that rows
  /// are appended to.
  /// </summary>
  public class MetaDataViewer : UserControl, ELNOVAN.Common.Banking.ClxNova.IMetaDataVisitor<Grid, Int32>
  {
    public MetaDataViewer()
    {
    }

    /// <summary>
    /// Only a MetaDataViewer target is rendered by the change callback; setting the value on any
    /// other element just stores it.
    /// </summary>
    public static readonly DependencyProperty MetaPageProperty = DependencyProperty.RegisterAttached("MetaPage", typeof(MetaDataPageDTO), typeof(MetaDataViewer), new PropertyMetadata(null, OnMetaDataChanged));
    public async Task InitAsync(MetaDataPageDTO m)
    {
      // A fresh grid is built on each call and only replaces Content at the end.
      var grd = new Grid();
      grd.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 200, MaxWidth = 200 });
      grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Pixel) });
      grd.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 300, MaxWidth = 300 });

      // A null page yields an empty grid with a null DataContext. A page whose Items is null or
      // empty returns early, before Content is assigned, so whatever was shown before stays.
      if (m != null) {
        if (m.Items == null) return;
        if (!m.Items.Any()) return;
        Label lbl = null;
        if (!String.IsNullOrWhiteSpace(m.Title)) {
          // The title takes row 0 because no Grid.Row is set. Later handlers read
          // RowDefinitions.Count, which is 1 by then, so they start below it.
          grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
          lbl = new Label();
          grd.Children.Add(lbl);
          Grid.SetColumnSpan(lbl, 3);
          var binding = new Binding(nameof(m.Title)) { Source = m };
          lbl.SetBinding(ContentProperty, binding);
        }

        // Items are awaited one by one so their rows are appended strictly in list order.
        foreach (var o in m.Items) {
          await o.AcceptAsync(this, grd);
        }
        if (lbl != null)
        {
          // If the title label is the only child, no item produced any row; for example, a titled
          // page holding only a password and an empty group. The lone title is removed and its row
          // cleared so an empty grid is shown.
          if (grd.Children.Count == 1)
          {
            grd.Children.Remove(lbl);
            grd.RowDefinitions.Clear();
          }
        }
      }
      Content = grd;
      DataContext = m;
    }


    public static MetaDataPageDTO GetMetaPage(DependencyObject d)
    {
      return (MetaDataPageDTO)d.GetValue(MetaPageProperty);
    }

    public static void SetMetaPage(DependencyObject d, MetaDataPageDTO value)
    {
      d.SetValue(MetaPageProperty, value);
    }

    /// <summary>
    /// Both branches call InitAsync; a value that is not a MetaDataPageDTO becomes null through the
    /// cast and renders as an empty grid.
    /// </summary>
    private static async void OnMetaDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is MetaDataViewer c) {
        if (e.NewValue != null) {
          await c.InitAsync(e.NewValue as MetaDataPageDTO);
        } else {
          await c.InitAsync(null);
        }
      }
    }

    #region Implementation of IMetaDataVisitor<Grid,Int32>

    /// <summary>
    /// Base and activity elements add nothing to the grid.
    /// </summary>
    public async Task<int> HandleBaseAsync(MetaDataBaseDTO element, Grid grd)
    {
      return 0;
    }
    public async Task<int> HandleActivityAsync(MetaDataActivityDTO element, Grid grd)
    {
      return 0;
    }

    public async Task<int> HandleBinaryAsync(MetaDataBinaryDTO element, Grid grd)
    {
      // The new row index is the count before adding; e.g. a title row plus two item rows gives
      // count 3, so this row is index 3.
      var iRow = grd.RowDefinitions.Count;
      grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

      {
        var label = new Label();
        grd.Children.Add(label);
        Grid.SetRow(label, iRow);
        var binding = new Binding(nameof(element.Label)) { Source = element };
        label.SetBinding(ContentProperty, binding);
      }

      {
        // Read-only but still a tab stop, so the hash text can be reached by keyboard; it is bound
        // to HashText on the element.
        var maskedTextBox = new RadMaskedTextInput() { IsReadOnly = true, IsTabStop = true };
        grd.Children.Add(maskedTextBox);
        Grid.SetRow(maskedTextBox, iRow);
        Grid.SetColumn(maskedTextBox, 2);
        var binding = new Binding(nameof(element.HashText)) { Source = element };
        maskedTextBox.SetBinding(RadMaskedTextInput.ValueProperty, binding);
      }

      return 0;
    }
    public async Task<int> HandleBoolAsync(MetaDataBoolDTO element, Grid grd)
    {
      // Captions and values are bound by path on the element: "Label" for the caption, "Data" for
      // the value.
      CreateRadMaskedTextInput(element, grd, null, "Label", null, "Data");
      return 0;
    }


    public async Task<int> HandleButtonsAsync(MetaDataButtonsDTO element, Grid grd)
    {
      // Buttons, radio, combo and auto-complete elements share the single-choice row; toggle and
      // check elements share the multi-choice row.
      return await HandleSingleChoiceAsync(element, grd);
    }

    public async Task<int> HandleChoiceAsync(MetaDataChoiceRadioDTO element, Grid grd)
    {
      return await HandleSingleChoiceAsync(element, grd);
    }

    public async Task<int> HandleChoiceAsync(MetaDataChoiceComboDTO element, Grid grd)
    {
      return await HandleSingleChoiceAsync(element, grd);
    }

    public async Task<int> HandleChoiceAsync(MetaDataChoiceAutoCompleteDTO element, Grid grd)
    {
      return await HandleSingleChoiceAsync(element, grd);
    }

    public async Task<int> HandleChoiceAsync(MetaDataChoiceToggleDTO element, Grid grd)
    {
      return await HandleMultiChoiceAsync(element, grd);
    }
    public async Task<int> HandleChoiceAsync(MetaDataChoiceCheckDTO element, Grid grd)
    {
      return await HandleMultiChoiceAsync(element, grd);
    }

    private async Task<int> HandleSingleChoiceAsync(MetaDataSingleChoiceDTO element, Grid grd)
    {
      // The value path "Data.Name" shows the Name of the element's Data rather than Data itself.
      CreateRadMaskedTextInput(element, grd, null, "Label", null, "Data.Name");
      return 0;
    }

    private async Task<int> HandleMultiChoiceAsync(MetaDataChoiceDTO element, Grid grd)
    {
      // Selected items are joined with commas using each item's string form. When none is
      // selected, v is empty and the helper takes its binding branch with a null value path
      // instead of showing text.
      var v = String.Join(",", element.Items.Where(it => it.IsSelected));
      CreateRadMaskedTextInput(element, grd, null, "Label", v, null);
      return 0;
    }

    public async Task<int> HandleFileAsync(MetaDataFileDownloadDTO element, Grid grd)
    {
      return await DisplayFileAsync(element, grd);
    }

    public async Task<int> HandleFileAsync(MetaDataFileUploadDTO element, Grid grd)
    {
      return await DisplayFileAsync(element, grd);
    }

    /// <summary>
    /// Shared by download and upload elements: one row with the caption bound to Label and a
    /// read-only value.
    /// </summary>
    private async Task<int> DisplayFileAsync(MetaDataFileDTO element, Grid grd)
    {
      var iRow = grd.RowDefinitions.Count;
      grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

      {
        var label = new Label();
        grd.Children.Add(label);
        Grid.SetRow(label, iRow);
        var binding = new Binding(nameof(element.Label));
        binding.Source = element;
        label.SetBinding(ContentProperty, binding);
      }

      {
        var maskedTextBox = new RadMaskedTextInput() {IsTabStop = true,  IsReadOnly = true };
        grd.Children.Add(maskedTextBox);
        Grid.SetRow(maskedTextBox, iRow);
        Grid.SetColumn(maskedTextBox, 2);
        // An empty FileStoreId shows the localized NoFileLoaded text. A binding whose Source is
        // that string and which has no path yields the string itself, so it displays like a fixed
        // value.
        if (Guid.Empty.Equals(element.FileStoreId)) {
          var binding = new Binding();
          binding.Source = BankingLocalization.NoFileLoaded;
          maskedTextBox.SetBinding(RadMaskedTextInput.ValueProperty, binding);
        } else {
          var binding = new Binding(nameof(element.FileStoreId));
          binding.Source = element;
          maskedTextBox.SetBinding(RadMaskedTextInput.ValueProperty, binding);
        }
      }
      return 0;
    }

    /// <summary>
    /// Same layout as CreateNumericUpDown: the caption is bound to Label and a read-only
    /// RadMaskedTextInput is bound to Data.
    /// </summary>
    public async Task<int> HandleDateTimeAsync(MetaDataDateTimeDTO element, Grid grd)
    {
      CreateCalendar(element, grd, nameof(element.Label), nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleDecimalAsync(MetaDataDecimalDTO element, Grid grd)
    {
      CreateNumericUpDown(element, grd, nameof(element.Label), nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleDoubleAsync(MetaDataDoubleDTO element, Grid grd)
    {
      CreateNumericUpDown(element, grd, nameof(element.Label), nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleIntAsync(MetaDataIntDTO element, Grid grd)
    {
      CreateNumericUpDown(element, grd, nameof(element.Label), nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleShortAsync(MetaDataShortDTO element, Grid grd)
    {
      CreateNumericUpDown(element, grd, nameof(element.Label), nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleStringAsync(MetaDataStringDTO element, Grid grd)
    {
      CreateRadMaskedTextInput(element, grd, null, nameof(element.Label), null, nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleUIntAsync(MetaDataUIntDTO element, Grid grd)
    {
      CreateNumericUpDown(element, grd, nameof(element.Label), nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleUShortAsync(MetaDataUShortDTO element, Grid grd)
    {
      CreateNumericUpDown(element, grd, nameof(element.Label), nameof(element.Data));
      return 0;
    }

    public async Task<int> HandleUrlAsync(MetaDataUrlDTO element, Grid grd)
    {
      // Adds four rows. Host, Port and Path use their property names as literal captions, and the
      // Host row binds to the path "HostName" (nameof(Host) + "Name"). The last row binds its
      // caption to Label and its value to Url.
      CreateRadMaskedTextInput(element, grd, nameof(element.Host), null, null, nameof(element.Host) + "Name");
      CreateRadMaskedTextInput(element, grd, nameof(element.Port), null, null, nameof(element.Port));
      CreateRadMaskedTextInput(element, grd, nameof(element.Path), null, null, nameof(element.Path));
      CreateRadMaskedTextInput(element, grd, null, nameof(element.Label), null, nameof(element.Url));

      return 0;
    }

    /// <summary>
    /// Image and password elements add no row, so they never count toward keeping a page title.
    /// </summary>
    public async Task<int> HandleImageAsync(MetaDataImageDTO element, Grid grd)
    {
      return 0;
    }

    public async Task<int> HandlePasswordAsync(MetaDataPasswordDTO element, Grid grd)
    {
      return 0;
    }

    public async Task<int> HandleGroupAsync(MetaDataGroupDTO element, Grid grd)
    {
      // A group with null or empty Items adds no header and no rows.
      if (element.Items == null) return 0;
      if (!element.Items.Any()) return 0;
      var iRow = grd.RowDefinitions.Count;
      grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      // The header spans all three columns: a Separator when the group has no label, otherwise a
      // bound Label.
      if (String.IsNullOrWhiteSpace(element.Label))
      {
        var separator = new Separator();
        grd.Children.Add(separator);
        Grid.SetRow(separator, iRow);
        Grid.SetColumnSpan(separator, 3);
      }
      else
      {
        var label = new Label();
        grd.Children.Add(label);
        Grid.SetRow(label, iRow);
        Grid.SetColumnSpan(label, 3);
        var binding = new Binding(nameof(element.Label)) { Source = element };
        label.SetBinding(ContentProperty, binding);
      }

      // Child items share the same grid and visitor, so nested groups produce flat rows below
      // their header.
      foreach (var o in element.Items) {        
        await o.AcceptAsync(this, grd);
      }


      return 0;
    }
    #endregion

    private void CreateCalendar<TElem>(TElem element, Grid grd, string labelProperty, string valueProperty) where TElem : MetaDataBaseDTO
    {
      
      var iRow = grd.RowDefinitions.Count;

      grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

      {
        var label = new Label();
        grd.Children.Add(label);
        Grid.SetRow(label, iRow);
        var binding = new Binding(labelProperty) { Source = element };
        label.SetBinding(ContentProperty, binding);
      }


      {
        var maskedTextBox = new RadMaskedTextInput() { IsTabStop = true,  IsReadOnly = true };
        grd.Children.Add(maskedTextBox);
        Grid.SetRow(maskedTextBox, iRow);
        Grid.SetColumn(maskedTextBox, 2);
        {
          var binding = new Binding(valueProperty) { Source = element };
          maskedTextBox.SetBinding(RadMaskedTextInput.ValueProperty, binding);
        }
      }
    }

    private void CreateNumericUpDown<TElem>(TElem element, Grid grd, string labelProperty, string valueProperty) where TElem : MetaDataBaseDTO
    {
      var iRow = grd.RowDefinitions.Count;
      grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

      {
        var label = new Label();
        grd.Children.Add(label);
        Grid.SetRow(label, iRow);
        var binding = new Binding(labelProperty) { Source = element };
        label.SetBinding(ContentProperty, binding);
      }

      {
        var maskedTextBox = new RadMaskedTextInput() { IsTabStop = true,  IsReadOnly = true };
        grd.Children.Add(maskedTextBox);
        Grid.SetRow(maskedTextBox, iRow);
        Grid.SetColumn(maskedTextBox, 2);
        {
          var binding = new Binding(valueProperty) { Source = element };
          maskedTextBox.SetBinding(RadMaskedTextInput.ValueProperty, binding);
        }
      }
    }

    /// <summary>
    /// Each call adds one row, with the caption in column 0 by default and the value in column 2. A
    /// non-blank literal label or value is used as it stands; otherwise the matching property path
    /// on the element is bound.
    /// </summary>
    private void CreateRadMaskedTextInput<TElem>(TElem element, Grid grd, string label, string labelProperty, string value, string valueProperty) where TElem : MetaDataBaseDTO
    {
      var iRow = grd.RowDefinitions.Count;
      grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      {
        var labelControl = new Label();
        grd.Children.Add(labelControl);
        Grid.SetRow(labelControl, iRow);
        if (String.IsNullOrWhiteSpace(label)) {
          var binding = new Binding(labelProperty) { Source = element };
          labelControl.SetBinding(ContentProperty, binding);
        } else {
          labelControl.Content = label;
        }
      }

      {
        var maskedTextBox = new RadMaskedTextInput() { IsTabStop = true,  IsReadOnly = true };
        grd.Children.Add(maskedTextBox);
        Grid.SetRow(maskedTextBox, iRow);
        Grid.SetColumn(maskedTextBox, 2);
        if (String.IsNullOrWhiteSpace(value) ) {
          var binding = new Binding(valueProperty) { Source = element };
          maskedTextBox.SetBinding(RadMaskedTextInput.ValueProperty, binding);
        } else {
          maskedTextBox.Value = value;
        }
      }
    }
  }
}

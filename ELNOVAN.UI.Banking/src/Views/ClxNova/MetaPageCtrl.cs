/*
 * Builds a form at run time from a metadata page and shows it as this control's content. Setting
 * the MetaPage property starts InitAsync. InitAsync creates a five-column grid and passes each
 * item to its AcceptAsync with this control as the visitor. The Handle methods then append rows
 * for their item type and bind the editors two-way to the item's properties. Once a list of items
 * is laid out, HandleDependecies links items to the siblings named in their DependsOn. Execute
 * buttons send their activity through CmdDoActivity to the attached IActivityHandler. File and
 * image rows fetch data in chunks with the attached Token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Converter;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using Telerik.Windows.Controls;
using Microsoft.Win32;
using ELNOVAN.CP.Banking;

namespace ELNOVAN.UI.Banking.Views.ClxNova
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    /// <summary>
    /// The control is its own metadata visitor: each Handle method receives one item and the shared
    /// grid, and adds rows at the bottom of that grid. All handlers return 0, and the int result
    /// carries no information.
    /// </summary>
    public class MetaPageCtrl : UserControl, IMetaDataVisitor<Grid, int>
    {
        #region Dependency Properties

        /// <summary>
        /// Registered as an attached property, but only a MetaPageCtrl reacts to it. On any other
        /// element OnMetaDataChanged returns at once.
        /// </summary>
        public static readonly DependencyProperty MetaPageProperty
            = DependencyProperty.RegisterAttached("MetaPage", typeof (MetaDataPageDTO), typeof (MetaPageCtrl),
                                                  new PropertyMetadata(null, OnMetaDataChanged));

        public static MetaDataPageDTO GetMetaPage(DependencyObject d)
        {
            return (MetaDataPageDTO) d.GetValue(MetaPageProperty);
        }

        public static void SetMetaPage(DependencyObject d, MetaDataPageDTO value)
        {
            d.SetValue(MetaPageProperty, value);
        }

        /// <summary>
        /// Every change of MetaPage rebuilds the whole form. Clearing the property to null still
        /// runs InitAsync, which replaces the content with an empty grid rather than leaving the
        /// old form on screen.
        /// </summary>
        private static async void OnMetaDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MetaPageCtrl ctrl = d as MetaPageCtrl;

            if (ctrl == null)
            {
                return;
            }

            // Both branches end in InitAsync. A value that is not a MetaDataPageDTO becomes null
            // through the "as" cast and is treated like a cleared page.
            if (e.NewValue != null)
            {
                await ctrl.InitAsync(e.NewValue as MetaDataPageDTO);
            }
            else
            {
                await ctrl.InitAsync(null);
            }
        }

        /// <summary>
        /// Read on each chunked download in DownloadFileAsync and HandleImageAsync, so it must be
        /// set before an image item is rendered or a download button is pressed.
        /// </summary>
        public static readonly DependencyProperty TokenProperty
            = DependencyProperty.RegisterAttached("Token", typeof (string), typeof (MetaPageCtrl));

        public static string GetToken(DependencyObject d)
        {
            return (string) d.GetValue(TokenProperty);
        }

        public static void SetToken(DependencyObject d, string value)
        {
            d.SetValue(TokenProperty, value);
        }

        /// <summary>
        /// Receives every activity whose Execute button is pressed, together with the page control
        /// that showed it. The control only forwards the activity and does nothing with it itself.
        /// </summary>
        public interface IActivityHandler
        {
            void DoActivity(MetaPageCtrl curPage, MetaDataActivityDTO act);
        }

        /// <summary>
        /// Changes are mirrored into the actHandler field, so DoActivity reads the field instead of
        /// querying the dependency property each time.
        /// </summary>
        public static readonly DependencyProperty ActivityHandlerProperty
            = DependencyProperty.RegisterAttached("ActivityHandler",
                typeof (IActivityHandler), typeof(MetaPageCtrl),
                new PropertyMetadata(null, OnActivityHandlerChanged));

        public static IActivityHandler GetActivityHandler(DependencyObject d)
        {
            return (IActivityHandler)d.GetValue(ActivityHandlerProperty);
        }

        public static void SetActivityHandler(DependencyObject d, IActivityHandler value)
        {
            d.SetValue(ActivityHandlerProperty, value);
        }

        /// <summary>
        /// Copy of the ActivityHandler property kept by OnActivityHandlerChanged. When it is null,
        /// pressing Execute has no effect.
        /// </summary>
        private IActivityHandler actHandler;

        /// <summary>
        /// Stores the new handler, or null when the property is cleared, into the instance field
        /// read by DoActivity.
        /// </summary>
        private static void OnActivityHandlerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MetaPageCtrl ctrl = d as MetaPageCtrl;

            if (e.NewValue != null)
            {
                ctrl.actHandler = e.NewValue as IActivityHandler;
            }
            else
            {
                ctrl.actHandler = null;
            }
        }

        #endregion

        /// <summary>
        /// The command must exist before any activity row binds its button to CmdDoActivity. Those
        /// bindings take this control as their source.
        /// </summary>
        public MetaPageCtrl()
        {
            this.CmdDoActivity = new RelayCommand(DoActivity);
        }

        /// <summary>
        /// The grid is built off screen and assigned to Content only after every item and every
        /// dependency link is done, so the previous form stays visible until the new one is
        /// complete. Items are awaited one by one, so rows appear in the order of pg.Items.
        /// </summary>
        public async Task InitAsync(MetaDataPageDTO pg)
        {
            Grid grd = new Grid();

            // A null page yields an empty grid as content, which clears any form shown before.
            if (pg == null)
            {
                Content = grd;
                return;
            }

            // The column layout shared by all handlers: column 0 is a fixed 200 for labels, column
            // 1 is a 10-pixel gap, column 2 is a fixed 300 for editors, column 3 is another gap,
            // and column 4 takes the remaining width for images, buttons and wide content.
            grd.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 200, MaxWidth = 200 });
            grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Pixel) });
            grd.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 300, MaxWidth = 300 });
            grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Pixel) });
            grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            // When there is a title, it takes the first row. The label is never given a row, so it
            // stays in row 0, the row added just before it.
            if (string.IsNullOrWhiteSpace(pg.Title) == false)
            {
                grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

                var lbl = new Telerik.Windows.Controls.Label();
                grd.Children.Add(lbl);
                Grid.SetColumnSpan(lbl, 5);
                var bind = new Binding("Title") { Source = pg };
                lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);
            }

            // Each item adds its own rows. Handlers compute their first row from
            // RowDefinitions.Count, which is why they must run in sequence on the same grid.
            foreach (MetaDataBaseDTO md in pg.Items)
            {
                await md.AcceptAsync(this, grd);
            }

            // Runs after all items are on the grid so that every item named in a DependsOn list
            // already exists. Only the top-level items are passed here; items inside groups are
            // linked by HandleGroupAsync.
            HandleDependecies(pg.Items.ToList());

            // Assigning Content last replaces the old grid in one step.
            Content = grd;
        }

        /// <summary>
        /// Bound as the Command of every Execute button created in HandleActivityAsync. The command
        /// parameter of each button is its activity item.
        /// </summary>
        public ICommand CmdDoActivity { get; set; }

        /// <summary>
        /// Ignores a null parameter, a parameter that is not a MetaDataActivityDTO, and the case
        /// where no handler is attached. Otherwise it passes the activity to the handler.
        /// </summary>
        private void DoActivity(object param)
        {
            if (param == null)
            {
                return;
            }

            MetaDataActivityDTO act = param as MetaDataActivityDTO;

            if (act == null)
            {
                return;
            }

            if (actHandler != null)
            {
                actHandler.DoActivity(this, act);
            }
        }

        /// <summary>
        /// Header row for a plain base item: a blank Label gives a separator across all five
        /// columns, and any other Label gives a title label spanning them.
        /// </summary>
        public async Task<int> HandleBaseAsync(MetaDataBaseDTO md, Grid grd)
        {
            // The index of the row about to be added. For example, with 3 rows already defined,
            // this header goes into row 3.
            int nRow = grd.RowDefinitions.Count;

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Whitespace-only labels count as blank, so they also produce a separator.
            if (string.IsNullOrWhiteSpace(md.Label))
            {
                Separator sep = new Separator();
                grd.Children.Add(sep);
                Grid.SetRow(sep, nRow);
                Grid.SetColumnSpan(sep, 5);
            }
            else
            {
                var lbl = new Telerik.Windows.Controls.Label();
                grd.Children.Add(lbl);
                Grid.SetRow(lbl, nRow);
                Grid.SetColumnSpan(lbl, 5);
                Binding bind = new Binding("Label") { Source = md };
                lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);
            }

            // The info text comes after the header row, so it lands below it.
            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 

            return 0;
        }

        /// <summary>
        /// Builds two rows: a bold label that spans the full width, then a nested grid that holds
        /// the info text and an Execute button.
        /// </summary>
        public async Task<int> HandleActivityAsync(MetaDataActivityDTO md, Grid grd)
        {
            // Label

            var nRow = grd.RowDefinitions.Count;

            // First row: the activity label, placed at the row index taken before the row was
            // added.
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            var lbl = new Telerik.Windows.Controls.Label() { FontWeight = FontWeights.Bold };
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Grid.SetColumnSpan(lbl, 5);
            
            Binding bind = new Binding("Label") { Source = md };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // The next row holds the nested grid. After this second increment, nRow points past
            // both rows, but that value is not used again.
            nRow++;

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // The nested grid spans all five outer columns and gets its own column set of the same
            // widths. Its last column sizes to the button (Auto) instead of filling the remaining
            // space.
            Grid subGrd = new Grid();
            grd.Children.Add(subGrd);
            Grid.SetRow(subGrd, nRow);
            Grid.SetColumnSpan(subGrd, 5);

            nRow++;

            // The nested grid has no row definitions, so its children all share a single row.
            subGrd.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 200, MaxWidth = 200 });
            subGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Pixel) });
            subGrd.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 300, MaxWidth = 300 });
            subGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Pixel) });
            subGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

            // Placed in column 0 of the nested grid, with no content assigned here.
            var img = new ContentControl() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            subGrd.Children.Add(img);

            // Info text

            var lblInfo = new Telerik.Windows.Controls.Label() { VerticalAlignment = VerticalAlignment.Center };
            subGrd.Children.Add(lblInfo);
            Grid.SetColumn(lblInfo, 2);
            bind = new Binding("InfoText") { Source = md };
            lblInfo.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // The button text comes from the banking localization resources. The button sits in
            // the last column of the nested grid.
            var btn = new RadButton() { IsTabStop = true, Content = BankingLocalization.Execute, VerticalAlignment = VerticalAlignment.Center };
            subGrd.Children.Add(btn);
            Grid.SetColumn(btn, 4);

            // The command is bound to this control's CmdDoActivity rather than set directly, so
            // the binding picks up a command object that is replaced later.
            bind = new Binding("CmdDoActivity");
            bind.Source = this;
            btn.SetBinding(Button.CommandProperty, bind);

            // A binding with a source but no path passes the activity item itself as the command
            // parameter. This is the object DoActivity expects.
            bind = new Binding() { Source = md };
            btn.SetBinding(Button.CommandParameterProperty, bind);

            // IsReadOnly is read once while the row is built. Unlike other rows, the button is not
            // bound to it, so later changes to IsReadOnly do not re-enable or disable it.
            if (md.IsReadOnly)
            {
                btn.IsEnabled = false;
            }

            return 0;
        }

        /// <summary>
        /// Shows the item's HashText in a read-only masked input. The value is only displayed and
        /// never written back.
        /// </summary>
        public async Task<int> HandleBinaryAsync(MetaDataBinaryDTO md, Grid grd)
        {
            int nRow = grd.RowDefinitions.Count;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);            

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Create data label

            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding("Label") { Source = md };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // Create data edit box

            var txtEdit = new RadMaskedTextInput { IsReadOnly = true, IsTabStop = true };
            // The row index was taken before CreateInfoTextLabel ran, so the label and editor use
            // that earlier index.
            grd.Children.Add(txtEdit);
            Grid.SetRow(txtEdit, nRow);
            Grid.SetColumn(txtEdit, 2);
            bind = new Binding("HashText") { Source = md, Mode = BindingMode.OneWay };
            txtEdit.SetBinding(Telerik.Windows.Controls.RadMaskedTextInput.ValueProperty, bind);

            return 0;
        }

        /// <summary>
        /// Builds a checkbox row. The check state is bound two-way to Data with data-error
        /// validation, and IsEnabled is bound to the inverse of IsReadOnly.
        /// </summary>
        public async Task<int> HandleBoolAsync(MetaDataBoolDTO md, Grid grd)
        {
            int nRow = grd.RowDefinitions.Count;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Create data label

            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding("Label") { Source = md };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // Create data edit box

            var chk = new CheckBox() { IsTabStop = true };
            grd.Children.Add(chk);
            Grid.SetRow(chk, nRow);
            Grid.SetColumn(chk, 2);
            // TwoWay writes every click straight back into the item's Data.
            bind = new Binding("Data") { Source = md, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true};
            chk.SetBinding(CheckBox.IsCheckedProperty, bind);
            // The inverting converter maps IsReadOnly true to IsEnabled false. The checkbox greys
            // out while the item is read-only and reacts if the flag changes later.
            bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true,
                Converter = new InvertBooleanValueConverter()};
            chk.SetBinding(CheckBox.IsEnabledProperty, bind);

            return 0;
        }

        public async Task<int> HandleButtonsAsync(MetaDataButtonsDTO md, Grid grd)
        {
            return 0;
        }

        /// <summary>
        /// One radio button per choice item, each on its own row. The choice label appears only
        /// beside the first one. Selection is kept in each item's IsSelected flag.
        /// </summary>
        public async Task<int> HandleChoiceAsync(MetaDataChoiceRadioDTO md, Grid grd)
        {
            Binding bind;

            int nRow = grd.RowDefinitions.Count;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             

            // A fresh GUID as GroupName makes each choice its own group. Radio buttons of two
            // different choice items on the same page do not clear each other, while buttons
            // within this choice stay mutually exclusive.
            string grpName = Guid.NewGuid().ToString();

            bool isFirst = true;

            foreach (MetaDataChoiceDTO.Item item in md.Items)
            {
                // Pre-selects the item whose Key equals the received Data's Key. When Data is
                // null, every item starts unselected.
                item.IsSelected = md.Data != null ? item.Key.Equals(md.Data.Key) : false;

                grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

                // Only the first row gets the choice label, in column 0. The other rows leave
                // column 0 empty, so the buttons line up under it.
                if (isFirst)
                {
                    var lbl = new Telerik.Windows.Controls.Label();
                    grd.Children.Add(lbl);
                    Grid.SetRow(lbl, nRow);
                    Grid.SetColumn(lbl, 0);
                    bind = new Binding("Label") { Source = md };
                    lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);
                    isFirst = false;
                }

                // Content is the item's Name, and IsChecked is bound two-way to IsSelected, so
                // checking a button marks its item and unchecking the others clears theirs.
                var btn = new RadioButton { IsTabStop = true, GroupName = grpName };
                grd.Children.Add(btn);
                Grid.SetRow(btn, nRow);
                Grid.SetColumn(btn, 2);
                bind = new Binding("Name") { Source = item };
                btn.SetBinding(ContentProperty, bind);
                bind = new Binding("IsSelected") { Source = item, Mode = BindingMode.TwoWay };
                btn.SetBinding(ToggleButton.IsCheckedProperty, bind);
                bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay,
                    Converter = new InvertBooleanValueConverter()};
                btn.SetBinding(IsEnabledProperty, bind);

                // An item image is decoded from its byte array and shown in column 4 of the same
                // row. The Image is sized to the bitmap's own width and height.
                if (item.Image != null)
                {
                    BitmapImage src = new BitmapImage();
                    MemoryStream ms = new MemoryStream(item.Image);
                    src.BeginInit();
                    src.StreamSource = ms;
                    src.EndInit();

                    Image img = new Image();
                    img.HorizontalAlignment = HorizontalAlignment.Left;
                    img.Source = src;
                    img.Width = src.Width;
                    img.Height = src.Height;
                    grd.Children.Add(img);
                    Grid.SetRow(img, nRow);
                    Grid.SetColumn(img, 4);
                }

                nRow++;
            }

            // Data is cleared only once its item is checked, so the received choice shows and the
            // choice made here is the one held by the items.
            md.Data = null;

            return 0;
        }

        /// <summary>
        /// Drop-down choice. Items are listed by Name, and the selected item is bound two-way to
        /// Data.
        /// </summary>
        public async Task<int> HandleChoiceAsync(MetaDataChoiceComboDTO md, Grid grd)
        {
            Binding bind;

            // To solve problem with equals ... select correct item
            if (md.Data != null)
            {
                // The loop does not stop at the first match. If several items share the key, Data
                // ends up as the last of them. If none match, Data keeps the received object.
                foreach (MetaDataChoiceDTO.Item item in md.Items)
                {
                    if (md.Data.Key == item.Key)
                    {
                        md.Data = item;
                    }
                }
            }

            int nRow = grd.RowDefinitions.Count;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Create data label

            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            bind = new Binding("Label") { Source = md };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // Create data edit box

            var cmb = new RadComboBox() { DisplayMemberPath = "Name", SelectedValuePath = "Name", IsTabStop = true };
            // SelectedValuePath is Name, but the binding below uses SelectedItem, so the selection
            // is carried by the item object and not by its name.
            grd.Children.Add(cmb);
            Grid.SetRow(cmb, nRow);
            Grid.SetColumn(cmb, 2);

            // The list comes from the item's Items collection. SelectedItem can only show Data
            // once Data is one of these very objects, which is what the key loop above ensures.
            bind = new Binding("Items") { Source = md };
            cmb.SetBinding(ItemsControl.ItemsSourceProperty, bind);
            // Picking an entry writes the chosen item object into Data, with data-error validation
            // on.
            bind = new Binding("Data") { Source = md, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true};
            cmb.SetBinding(Selector.SelectedItemProperty, bind);
            // The combo is set read-only through its own IsReadOnly property instead of being
            // disabled, so it stays enabled while blocking changes.
            bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay };
            cmb.SetBinding(RadComboBox.IsReadOnlyProperty, bind);

            return 0;
        }

        /// <summary>
        /// Builds exactly the same combo box row as the MetaDataChoiceComboDTO overload, including
        /// the step that re-resolves Data by key.
        /// </summary>
        public async Task<int> HandleChoiceAsync(MetaDataChoiceAutoCompleteDTO md, Grid grd)
        {
            Binding bind;

            // To solve problem with equals ... select correct item
            if (md.Data != null)
            {
                foreach (MetaDataChoiceDTO.Item item in md.Items)
                {
                    if (md.Data.Key == item.Key)
                    {
                        md.Data = item;
                    }
                }
            }

            int nRow = grd.RowDefinitions.Count;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Create data label

            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            bind = new Binding("Label") { Source = md };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // Create data edit box

            var cmb = new RadComboBox() { DisplayMemberPath = "Name", SelectedValuePath = "Name", IsTabStop = true };
            grd.Children.Add(cmb);
            Grid.SetRow(cmb, nRow);
            Grid.SetColumn(cmb, 2);

            bind = new Binding("Items") { Source = md };
            cmb.SetBinding(ItemsControl.ItemsSourceProperty, bind);
            bind = new Binding("Data") { Source = md, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true};
            cmb.SetBinding(Selector.SelectedItemProperty, bind);
            bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay };
            cmb.SetBinding(RadComboBox.IsReadOnlyProperty, bind);

            return 0;
        }

        /// <summary>
        /// One toggle button per choice item, bound two-way to the item's IsSelected. No group
        /// links the buttons, so several items can be on at once. Data is not used to pre-select
        /// here; the initial state comes from each item's IsSelected.
        /// </summary>
        public async Task<int> HandleChoiceAsync(MetaDataChoiceToggleDTO md, Grid grd)
        {
            Binding bind;

            int nRow = grd.RowDefinitions.Count;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 

            string grpName = Guid.NewGuid().ToString();

            bool isFirst = true;

            // Each item adds one row. The choice label goes beside the first row only.
            foreach (MetaDataChoiceDTO.Item item in md.Items)
            {
                grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

                if (isFirst)
                {
                    var lbl = new Telerik.Windows.Controls.Label();
                    grd.Children.Add(lbl);
                    Grid.SetRow(lbl, nRow);
                    Grid.SetColumn(lbl, 0);
                    bind = new Binding("Label") { Source = md };
                    lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);
                    isFirst = false;
                }

                // A toggle button shows the item's Name and keeps its checked state in IsSelected.
                // It is enabled only while the choice is not read-only.
                var btn = new RadToggleButton { IsTabStop = true };
                grd.Children.Add(btn);
                Grid.SetRow(btn, nRow);
                Grid.SetColumn(btn, 2);
                bind = new Binding("Name") { Source = item };
                btn.SetBinding(ContentProperty, bind);
                bind = new Binding("IsSelected") { Source = item, Mode = BindingMode.TwoWay };
                btn.SetBinding(ToggleButton.IsCheckedProperty, bind);
                bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay, 
                    Converter = new InvertBooleanValueConverter() };
                btn.SetBinding(IsEnabledProperty, bind);

                if (item.Image != null)
                {
                    BitmapImage src = new BitmapImage();
                    MemoryStream ms = new MemoryStream(item.Image);
                    src.BeginInit();
                    src.StreamSource = ms;
                    src.EndInit();

                    Image img = new Image();
                    img.HorizontalAlignment = HorizontalAlignment.Left;
                    img.Source = src;
                    img.Width = src.Width;
                    img.Height = src.Height;
                    grd.Children.Add(img);
                    Grid.SetRow(img, nRow);
                    Grid.SetColumn(img, 4);
                }

                nRow++;
            }

            return 0;
        }

        /// <summary>
        /// Multi-select choice shown as one checkbox per item. It follows the same row layout and
        /// IsSelected binding as the toggle variant.
        /// </summary>
        public async Task<int> HandleChoiceAsync(MetaDataChoiceCheckDTO md, Grid grd)
        {
            Binding bind;

            int nRow = grd.RowDefinitions.Count;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 

            string grpName = Guid.NewGuid().ToString();

            bool isFirst = true;

            foreach (MetaDataChoiceDTO.Item item in md.Items)
            {
                grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

                if (isFirst)
                {
                    var lbl = new Telerik.Windows.Controls.Label();
                    grd.Children.Add(lbl);
                    Grid.SetRow(lbl, nRow);
                    Grid.SetColumn(lbl, 0);
                    bind = new Binding("Label") { Source = md };
                    lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);
                    isFirst = false;
                }

                // Each checkbox writes its own item's IsSelected. Checking one does not affect the
                // others.
                var btn = new CheckBox { IsTabStop = true };
                grd.Children.Add(btn);
                Grid.SetRow(btn, nRow);
                Grid.SetColumn(btn, 2);
                bind = new Binding("Name") { Source = item };
                btn.SetBinding(ContentProperty, bind);
                bind = new Binding("IsSelected") { Source = item, Mode = BindingMode.TwoWay };
                btn.SetBinding(ToggleButton.IsCheckedProperty, bind);
                bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay, 
                    Converter = new InvertBooleanValueConverter() };
                btn.SetBinding(IsEnabledProperty, bind);

                if (item.Image != null)
                {
                    BitmapImage src = new BitmapImage();
                    MemoryStream ms = new MemoryStream(item.Image);
                    src.BeginInit();
                    src.StreamSource = ms;
                    src.EndInit();

                    Image img = new Image();
                    img.HorizontalAlignment = HorizontalAlignment.Left;
                    img.Source = src;
                    img.Width = src.Width;
                    img.Height = src.Height;
                    grd.Children.Add(img);
                    Grid.SetRow(img, nRow);
                    Grid.SetColumn(img, 4);
                }

                nRow++;
            }

            return 0;
        }

        /// <summary>
        /// Seeds CommitValue from Data before any editor binds to it. That way, the second date
        /// picker, when one is shown, starts with the same date as the first.
        /// </summary>
        public async Task<int> HandleDateTimeAsync(MetaDataDateTimeDTO md, Grid grd)
        {            
            // Must run before CreateCalendar binds to CommitValue, or the second picker would open
            // on whatever CommitValue held before.
            md.CommitValue = md.Data;
            
            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             
            this.CreateCalendar(md, grd, "Label", "Data");
            // The second picker, bound to CommitValue, appears only when SecondLabel has
            // non-whitespace text. Otherwise only Data is editable.
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateCalendar(md, grd, "SecondLabel", "CommitValue");
            }                       

            return 0;
        }

        /// <summary>
        /// Decimal variant of the numeric row. Minimum and Maximum are cast to double because
        /// CreateNumericEditBox takes its bounds as doubles. The non-integer flag selects the
        /// two-decimal mask.
        /// </summary>
        public async Task<int> HandleDecimalAsync(MetaDataDecimalDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             
            // False marks a non-integer value, which gives the N2 mask inside
            // CreateNumericEditBox.
            this.CreateNumericEditBox(md, grd, "Label", "Data", false, (double)md.Minimum, (double)md.Maximum);
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateNumericEditBox(md, grd, "SecondLabel", "CommitValue", false, (double)md.Minimum, (double)md.Maximum);
            }                       

            return 0;
        }

        /// <summary>
        /// Double variant of the numeric row. It uses the same two-editor pattern as the decimal
        /// case, with Minimum and Maximum passed through unchanged.
        /// </summary>
        public async Task<int> HandleDoubleAsync(MetaDataDoubleDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             
            this.CreateNumericEditBox(md, grd, "Label", "Data", false, md.Minimum, md.Maximum);
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateNumericEditBox(md, grd, "SecondLabel", "CommitValue", false, md.Minimum, md.Maximum);
            }                       

            return 0;
        }

        /// <summary>
        /// A download row: a read-only field shows FileStoreId, and a Save button asks for a local
        /// path and then streams the stored file there.
        /// </summary>
        public async Task<int> HandleFileAsync(MetaDataFileDownloadDTO md, Grid grd)
        {
            int nRow = grd.RowDefinitions.Count;
            
            // When the helper reports true, the row index moves down by one, so the label and
            // controls go below the row counted here. For example, a count of 4 and a true result
            // put this row at 5.
            if (MetaPageCtrlHelper.CreateInfoTextLabel(md, grd))
            {
                nRow += 1;
            }

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Create data label

            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding("Label") { Source = md };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // Create data edit box

            var sp = new StackPanel();
            // The stack panel spans columns 2 to 4, so the id field and the Save button stack
            // vertically across the editor and remaining columns.
            grd.Children.Add(sp);
            Grid.SetRow(sp, nRow);
            Grid.SetColumn(sp, 2);
            Grid.SetColumnSpan(sp, 3);
            var txtEdit = new RadMaskedTextInput { IsReadOnly = true, IsTabStop = true };
            sp.Children.Add(txtEdit);
            // OneWay: the stored-file id is only displayed, and edits in the field never reach the
            // item.
            bind = new Binding("FileStoreId") { Source = md, Mode = BindingMode.OneWay, 
                ValidatesOnDataErrors = true, NotifyOnValidationError = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged};
            txtEdit.SetBinding(RadMaskedTextInput.ValueProperty, bind);

            // Create button

            var btn = new RadButton { IsTabStop = true, Content = BankingLocalization.MenuSave };
            sp.Children.Add(btn);
            bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay,
                ValidatesOnDataErrors = true, NotifyOnValidationError = true,
                Converter = new InvertBooleanValueConverter() };
            btn.SetBinding(IsEnabledProperty, bind);

            // Cancelling the dialog skips the download. The dialog does not require the file to
            // exist, because a new file is created at that path.
            btn.Command = new RelayCommand(async (param) =>
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.CheckFileExists = false;
                fileDialog.Filter = "All files|*.*";
                var dlgAnswer = fileDialog.ShowDialog();
                if (dlgAnswer == true)
                {
                    await DownloadFileAsync(md, fileDialog.FileName);
                }
            });

            return 0;
        }

        /// <summary>
        /// Copies the stored file to a local path in 32768-byte chunks requested by offset, using
        /// the current user and the control's Token. Any exception ends the transfer and is
        /// reported in an alert. The file stream is still closed, keeping whatever bytes were
        /// already written.
        /// </summary>
        private async Task DownloadFileAsync(MetaDataFileDownloadDTO md, string fileName)
        {
            try
            {
                ELNOVAN.CP.Banking.Banking app = new ELNOVAN.CP.Banking.Banking();

                // The chunk size is also the end test: a chunk shorter than this is taken as the
                // last one.
                int dataLen = 32768;

                int pos = 0;

                // FileMode.Create replaces an existing file of that name, so no earlier content
                // survives.
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    for (; ; )
                    {
                        var buf = await app.DownloadFileAsync(SecurityUserCache.Current, md.FileStoreId, pos,
                            dataLen, GetToken(this));

                        fs.Write(buf, 0, buf.Length);

                        // Example: a 70000-byte file is read as 32768 bytes at offset 0, 32768 at
                        // 32768, and 4464 at 65536. The short third chunk ends the loop. A file of
                        // exactly 65536 bytes ends on a third, empty chunk, which writes nothing.
                        if (buf.Length < dataLen)
                        {
                            break;
                        }

                        // The next offset advances by the bytes actually received, and only
                        // full-length chunks reach this line.
                        pos += buf.Length;
                    }
                }
            }
            catch (Exception e)
            {
                // The alert shows the exception message inside the localized download-error text.
                DialogService.Current.Alert(
                    string.Format(BankingLocalization.ErrorWhileDownloadingClxFile, e.Message),
                    BankingLocalization.ErrorWhileDownloadingClxFileTitle, false);
            }
        }

        /// <summary>
        /// An upload row: an editable field holds a local file name, and Browse fills it from an
        /// open-file dialog. Both controls follow IsReadOnly.
        /// </summary>
        public async Task<int> HandleFileAsync(MetaDataFileUploadDTO md, Grid grd)
        { 
            int nRow = grd.RowDefinitions.Count;

            if (MetaPageCtrlHelper.CreateInfoTextLabel(md, grd))
            {
                nRow += 1;
            }

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Create data label

            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding("Label") { Source = md };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // Create data edit box

            var sp = new StackPanel();
            grd.Children.Add(sp);
            Grid.SetRow(sp, nRow);
            Grid.SetColumn(sp, 2);
            var txtEdit = new RadMaskedTextInput { IsTabStop = true };
            sp.Children.Add(txtEdit);
            // TwoWay with PropertyChanged: every keystroke updates FileName and validation
            // immediately, not only when focus leaves the field.
            bind = new Binding("FileName") { Source = md, Mode = BindingMode.TwoWay, 
                ValidatesOnDataErrors = true, NotifyOnValidationError = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged};
            txtEdit.SetBinding(RadMaskedTextInput.ValueProperty, bind);
            bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay, 
                ValidatesOnDataErrors = true, NotifyOnValidationError = true};
            txtEdit.SetBinding(RadMaskedInputBase.IsReadOnlyProperty, bind);

            // Create button

            var btn = new RadButton { IsTabStop = true, Content = BankingLocalization.Browse };
            sp.Children.Add(btn);
            bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay,
                ValidatesOnDataErrors = true, NotifyOnValidationError = true,
                Converter = new InvertBooleanValueConverter() };
            btn.SetBinding(IsEnabledProperty, bind);

            // The dialog only accepts existing files. Cancelling leaves FileName and FileStoreId
            // unchanged.
            btn.Command = new RelayCommand((param) =>
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.CheckFileExists = true;
                fileDialog.Filter = "All files|*.*";
                var dlgAnswer = fileDialog.ShowDialog();
                if (dlgAnswer == true)
                {
                    md.FileName = fileDialog.FileName;
                    // Picking a new local file resets FileStoreId to Guid.Empty, so the item no
                    // longer holds the id it had before.
                    md.FileStoreId = Guid.Empty;
                }
            });

            return 0;
        }

        /// <summary>
        /// Downloads the image file in full into memory before it creates any control, then shows
        /// it in column 4 of a new row. A failure reported in the alert may occur before the row is
        /// added or while decoding after it.
        /// </summary>
        public async Task<int> HandleImageAsync(MetaDataImageDTO md, Grid grd)
        {
            try
            {
                ELNOVAN.CP.Banking.Banking app = new ELNOVAN.CP.Banking.Banking();

                // Download file

                int dataLen = 32768;

                // The chunked read matches DownloadFileAsync with the same 32768-byte size, offset
                // stepping and short-chunk stop.
                int pos = 0;

                MemoryStream ms = new MemoryStream();

                byte[] buf;

                for (; ; )
                {
                    buf = await app.DownloadFileAsync(SecurityUserCache.Current, md.ImageFile, pos, dataLen, GetToken(this));

                    // An empty chunk ends the loop before anything is written. This covers an
                    // empty file and files whose length is an exact multiple of the chunk size.
                    if (buf.Length == 0)
                    {
                        break;
                    }

                    ms.Write(buf, 0, buf.Length);

                    // A short chunk is the last one, so no further request is made.
                    if (buf.Length < dataLen)
                    {
                        break;
                    }

                    pos += buf.Length;
                }

                // Create Image

                var nRow = grd.RowDefinitions.Count;

                // The row is added only after the download has finished, at the index read just
                // before.
                grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

                // Writing left the stream position at the end, so it is rewound before BitmapImage
                // reads from it.
                ms.Position = 0;
                BitmapImage src = new BitmapImage();
                src.BeginInit();
                src.StreamSource = ms;
                src.EndInit();

                System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                img.HorizontalAlignment = HorizontalAlignment.Left;
                img.Source = src;
                img.Width = src.Width;
                img.Height = src.Height;
                // The 10-unit left margin sets the image off from column 3.
                img.Margin = new Thickness(10, 0, 0, 0);
                grd.Children.Add(img);
                Grid.SetRow(img, nRow);
                Grid.SetColumn(img, 4);
            }
            catch (Exception e)
            {
                // The same error text as for file downloads, with an image-specific title.
                DialogService.Current.Alert(
                    string.Format(BankingLocalization.ErrorWhileDownloadingClxFile, e.Message),
                    BankingLocalization.ErrorWhileDownloadingClxImageTitle, false);
            }

            return 0;
        }

        /// <summary>
        /// Int variant of the numeric row. True selects the whole-number D mask. A second editor
        /// bound to CommitValue is added when SecondLabel is set.
        /// </summary>
        public async Task<int> HandleIntAsync(MetaDataIntDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd);             
            // Minimum and Maximum are passed as doubles through implicit widening.
            this.CreateNumericEditBox(md, grd, "Label", "Data", true, md.Minimum, md.Maximum);
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateNumericEditBox(md, grd, "SecondLabel", "CommitValue", true, md.Minimum, md.Maximum);
            }            

            return 0;
        }

        /// <summary>
        /// Password row, with an optional second password box bound to CommitValue. CommitValue
        /// starts as a copy of Data, so both boxes begin with the same text.
        /// </summary>
        public async Task<int> HandlePasswordAsync(MetaDataPasswordDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 
            // The first box edits Data, and its label is bound to the item's Label.
            this.CreatePasswordBox(md, grd, "Label", "Data");
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreatePasswordBox(md, grd, "SecondLabel", "CommitValue");
            }                        

            return 0;
        }

        /// <summary>
        /// Short variant of the numeric row. It follows the same pattern as the int case, with the
        /// integer mask.
        /// </summary>
        public async Task<int> HandleShortAsync(MetaDataShortDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 
            this.CreateNumericEditBox(md, grd, "Label", "Data", true, md.Minimum, md.Maximum);
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateNumericEditBox(md, grd, "SecondLabel", "CommitValue", true, md.Minimum, md.Maximum);
            }                                    
                                                
            return 0;
        }

        /// <summary>
        /// Text row, with an optional second text input bound to CommitValue when SecondLabel is
        /// set. CommitValue is seeded from Data first.
        /// </summary>
        public async Task<int> HandleStringAsync(MetaDataStringDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 
            this.CreateTextInput(md, grd, "Label", "Data");
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateTextInput(md, grd, "SecondLabel", "CommitValue");
            }

            return 0;
        }

        /// <summary>
        /// UInt variant of the numeric row. It uses the integer mask and the optional second
        /// editor.
        /// </summary>
        public async Task<int> HandleUIntAsync(MetaDataUIntDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 
            this.CreateNumericEditBox(md, grd, "Label", "Data", true, md.Minimum, md.Maximum);
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateNumericEditBox(md, grd, "SecondLabel", "CommitValue", true, md.Minimum, md.Maximum);
            }                                   
                         
            return 0;            
        }

        /// <summary>
        /// UShort variant of the numeric row. It uses the integer mask and the optional second
        /// editor.
        /// </summary>
        public async Task<int> HandleUShortAsync(MetaDataUShortDTO md, Grid grd)
        {
            md.CommitValue = md.Data;

            MetaPageCtrlHelper.CreateInfoTextLabel(md, grd); 
            this.CreateNumericEditBox(md, grd, "Label", "Data", true, md.Minimum, md.Maximum);
            if (string.IsNullOrWhiteSpace(md.SecondLabel) == false)
            {
                this.CreateNumericEditBox(md, grd, "SecondLabel", "CommitValue", true, md.Minimum, md.Maximum);
            }            

            return 0;
        }

        /// <summary>
        /// URL editor split into scheme, host, port and path rows, followed by the full URL row.
        /// Changes to the scheme, host or path call UpdateUrl; edits to the full URL call ParseUrl.
        /// </summary>
        public async Task<int> HandleUrlAsync(MetaDataUrlDTO md, Grid grd)
        {
            var nRow = grd.RowDefinitions.Count;
            
            if (MetaPageCtrlHelper.CreateInfoTextLabel(md, grd))
            {
                nRow += 1;
            }

            // The scheme combo shares one row with a fixed localized label. Host, port, path and
            // URL each add their own row after it.
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            var lblScm = new Telerik.Windows.Controls.Label { Content = BankingLocalization.Scheme };
            grd.Children.Add(lblScm);
            Grid.SetRow(lblScm, nRow);

            // An empty DisplayMemberPath shows the SchemeList entries as they are. The selected
            // one is bound two-way to Scheme.
            var cmb = new RadComboBox() { DisplayMemberPath = "", IsTabStop = true };
            grd.Children.Add(cmb);
            Grid.SetRow(cmb, nRow);
            Grid.SetColumn(cmb, 2);
            Binding bind = new Binding("SchemeList") { Source = md };
            cmb.SetBinding(ItemsControl.ItemsSourceProperty, bind);
            bind = new Binding("Scheme") { Source = md, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true};
            cmb.SetBinding(Selector.SelectedItemProperty, bind);
            bind = new Binding("IsReadOnly") { Source = md, Mode = BindingMode.OneWay };
            cmb.SetBinding(RadComboBox.IsReadOnlyProperty, bind);

            // Selecting a scheme rebuilds the URL at once.
            cmb.SelectionChanged += (s, e) =>
            {
                md.UpdateUrl();
            };

            // These text inputs use the literal overload: "Host", "Port" and "Path" appear as the
            // label text itself and are not property names.
            var host = this.CreateTextInput(md, grd, "Host", "HostName", false, null);
            host.ValueChanged += (s, e) =>
            {
                md.UpdateUrl();
            };

            // The port field is always read-only and has no change handler, so it only reflects
            // the Port value and never starts UpdateUrl.
            var port = this.CreateTextInput(md, grd, "Port", "Port", true, null);

            var path = this.CreateTextInput(md, grd, "Path", "Path", false, null);
            path.ValueChanged += (s, e) =>
            {
                md.UpdateUrl();
            };

            // The last row binds its label to Label and its value to Url through the
            // property-based overload. Editing it calls ParseUrl, which handles the reverse
            // direction of UpdateUrl.
            var url = this.CreateTextInput(md, grd, "Label", "Url");
            url.ValueChanged += (s, e) =>
            {
                md.ParseUrl();
            };

            return 0;
        }

        /// <summary>
        /// Group header: a separator or title row, then an optional info text row, then the group's
        /// items added to the same grid. Dependencies are resolved among the group's own items.
        /// </summary>
        public async Task<int> HandleGroupAsync(MetaDataGroupDTO md, Grid grd)
        {
            var nRow = grd.RowDefinitions.Count;

            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // As in HandleBaseAsync, a blank Label gives a separator across the full width.
            if (string.IsNullOrWhiteSpace(md.Label))
            {
                Separator sep = new Separator();
                grd.Children.Add(sep);
                Grid.SetRow(sep, nRow);
                Grid.SetColumnSpan(sep, 5);
            }
            else
            {
                var lbl = new Telerik.Windows.Controls.Label();
                grd.Children.Add(lbl);
                Grid.SetRow(lbl, nRow);
                Grid.SetColumnSpan(lbl, 5);
                Binding bind = new Binding("Label") { Source = md };
                lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);
            }

            // The info text gets its own full-width row directly below the header.
            if (!string.IsNullOrWhiteSpace(md.InfoText))
            {
                nRow++;
                grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

                var lbl = new Telerik.Windows.Controls.Label();
                grd.Children.Add(lbl);
                Grid.SetRow(lbl, nRow);
                Grid.SetColumnSpan(lbl, 5);
                nRow++;

                Binding bind = new Binding("InfoText") { Source = md };
                lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);
            }

            // Child items render into this same grid, not a nested one, so they keep the page's
            // column layout. A group may contain further groups, which recurse through
            // AcceptAsync.
            if (md.Items != null)
            {
                foreach (MetaDataBaseDTO mdb in md.Items)
                {
                    await mdb.AcceptAsync(this, grd);
                }

                // Only the group's direct items are searched when names in DependsOn are matched.
                HandleDependecies(md.Items.ToList());
            }

            return 0;
        }

        /// <summary>
        /// For each item, finds the siblings named in DependsOn by PropertyName, records them in
        /// RequiredData and subscribes to their HasValueChanged. Then it calls CheckRequiredData
        /// once for the initial state.
        /// </summary>
        private void HandleDependecies(List<MetaDataBaseDTO> list)
        {
            foreach (MetaDataBaseDTO md in list)
            {
                if (md.DependsOn != null)
                {
                    foreach (string s in md.DependsOn)
                    {
                        // A match is searched only within this list, and the first item with that
                        // PropertyName wins. A name with no match is skipped silently.
                        MetaDataBaseDTO req = list.FirstOrDefault(it => it.PropertyName == s);
                        if (req != null)
                        {
                            md.RequiredData.Add(req);
                            // Each link adds one handler. Calling this method twice on the same
                            // items would subscribe and add the required item twice.
                            req.HasValueChanged += md.ReqHasValueChanged;
                        }
                    }
                }

                // Runs for every item, including those with no DependsOn list.
                md.CheckRequiredData();
            }
        }

        /// <summary>
        /// Adds one row with a label bound to labelProperty and a date picker bound two-way to
        /// valueProperty. Both property names are resolved on the element.
        /// </summary>
        private void CreateCalendar<TElem>(TElem element, Grid grd, string labelProperty, string valueProperty)
            where TElem : MetaDataBaseDTO
        {
            var nRow = grd.RowDefinitions.Count;

            // Create label
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding(labelProperty) { Source = element };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            var datePicker = new RadDatePicker { IsTabStop = true };
            grd.Children.Add(datePicker);
            Grid.SetRow(datePicker, nRow);
            Grid.SetColumn(datePicker, 2);
            bind = new Binding(valueProperty) { Source = element, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged};
            datePicker.SetBinding(RadDateTimePicker.SelectedDateProperty, bind);
            // The picker is enabled by CanEdit rather than IsReadOnly, unlike every other editor
            // in this control.
            bind = new Binding("CanEdit") { Source = element, Mode = BindingMode.OneWay };
            datePicker.SetBinding(IsEnabledProperty, bind);            
        }

        /// <summary>
        /// Adds one row with a bound label and a masked numeric input. The value is bound two-way
        /// to valueProperty with validation, and the input is made read-only through IsReadOnly.
        /// </summary>
        private void CreateNumericEditBox<TElem>(TElem element, Grid grd, 
            string labelProperty, string valueProperty, bool isInteger, double minVal, double maxVal)
            where TElem : MetaDataBaseDTO
        {
            var nRow = grd.RowDefinitions.Count;

            // Create label
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding(labelProperty) { Source = element };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // Create data edit
            var num = new RadMaskedNumericInput { IsTabStop = true };
            grd.Children.Add(num);
            Grid.SetRow(num, nRow);
            Grid.SetColumn(num, 2);
            
            // Integer callers get the D mask. Decimal and double callers get N2, which shows two
            // decimal places.
            string mask = isInteger ? "D" : "N2";
            num.Mask = mask;

            // Every numeric field formats with the de-CH culture, whatever the user's system
            // culture is.
            num.Culture = new System.Globalization.CultureInfo("de-CH");

            // With PropertyChanged as the trigger, each accepted keystroke is pushed to the
            // element and validated at once.
            bind = new Binding(valueProperty) { Source = element, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged};
            num.SetBinding(RadMaskedNumericInput.ValueProperty, bind);
            // Read-only is bound, so the field follows later changes to the element's IsReadOnly.
            bind = new Binding("IsReadOnly") { Source = element, Mode = BindingMode.OneWay };
            num.SetBinding(RadMaskedInputBase.IsReadOnlyProperty, bind);
        }

        /// <summary>
        /// Adds a label bound to the element property named by labelProperty and a masked text
        /// input bound two-way to valueProperty. The input is returned so callers can attach change
        /// handlers.
        /// </summary>
        private RadMaskedTextInput CreateTextInput<TElem>(TElem element, Grid grd, string labelProperty, string valueProperty)
            where TElem : MetaDataBaseDTO
        {
            var nRow = grd.RowDefinitions.Count;

            // Create label
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding(labelProperty) { Source = element };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            var txtEdit = new RadMaskedTextInput { IsTabStop = true };
            grd.Children.Add(txtEdit);

            Grid.SetRow(txtEdit, nRow);
            Grid.SetColumn(txtEdit, 2);
            // Validation errors reported by the element through data-error checks show on this
            // input as soon as the value changes.
            bind = new Binding(valueProperty) { Source = element, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged};
            txtEdit.SetBinding(RadMaskedTextInput.ValueProperty, bind);
            bind = new Binding("IsReadOnly") { Source = element, Mode = BindingMode.OneWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true};
            txtEdit.SetBinding(RadMaskedInputBase.IsReadOnlyProperty, bind);

            // HandleUrlAsync uses the returned input to hook ValueChanged.
            return txtEdit;
        }

        /// <summary>
        /// Variant used for the URL parts. Here label is literal text and not a property name, and
        /// isReadOnly true fixes the field as read-only instead of binding it to the element.
        /// </summary>
        private RadMaskedTextInput CreateTextInput<TElem>(TElem element, Grid grd,
            string label, string valueProperty, bool isReadOnly, string errorProperty)
            where TElem : MetaDataBaseDTO
        {
            var nRow = grd.RowDefinitions.Count;

            // Create label
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            // The label is plain content, so it does not change if the element changes later.
            var lbl = new Telerik.Windows.Controls.Label { Content = label };
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);

            var txtEdit = new RadMaskedTextInput { IsTabStop = true };
            grd.Children.Add(txtEdit);
            Grid.SetRow(txtEdit, nRow);
            Grid.SetColumn(txtEdit, 2);
            Binding bind = new Binding(valueProperty) { Source = element, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged};
            txtEdit.SetBinding(RadMaskedTextInput.ValueProperty, bind);
            // A fixed read-only setting takes the place of the IsReadOnly binding. The two are
            // never combined.
            if (isReadOnly)
            {
                txtEdit.IsReadOnly = true;
            }
            else
            {
                bind = new Binding("IsReadOnly") { Source = element, Mode = BindingMode.OneWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true};
                txtEdit.SetBinding(RadMaskedInputBase.IsReadOnlyProperty, bind);                
            }

            return txtEdit;
        }

        /// <summary>
        /// Adds a label row and a ClxPasswordBox whose Password is bound two-way to valueProperty
        /// with immediate updates and data-error validation.
        /// </summary>
        private void CreatePasswordBox<TElem>(TElem element, Grid grd, string labelProperty, string valueProperty)
            where TElem : MetaDataBaseDTO
        {
            var nRow = grd.RowDefinitions.Count;

            // Create label
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            var lbl = new Telerik.Windows.Controls.Label();
            grd.Children.Add(lbl);
            Grid.SetRow(lbl, nRow);
            Binding bind = new Binding(labelProperty) { Source = element };
            lbl.SetBinding(Telerik.Windows.Controls.Label.ContentProperty, bind);

            // The password box takes column 2 of the new row, beside its label.
            var txtEdit = new ClxPasswordBox { IsTabStop = true };
            grd.Children.Add(txtEdit);
            Grid.SetRow(txtEdit, nRow);
            Grid.SetColumn(txtEdit, 2);
            // PropertyChanged pushes every character typed into the element at once, so its
            // validation sees the current password.
            bind = new Binding(valueProperty) { Source = element, Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true, NotifyOnValidationError = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            txtEdit.SetBinding(ClxPasswordBox.PasswordProperty, bind);
            bind = new Binding("IsReadOnly") { Source = element, Mode = BindingMode.OneWay  };
            txtEdit.SetBinding(RadMaskedInputBase.IsReadOnlyProperty, bind);
        }

    }
}

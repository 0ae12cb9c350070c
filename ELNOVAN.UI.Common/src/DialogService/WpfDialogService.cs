/*
 * Implements the application's dialog interface on WPF by building Telerik alerts and confirms,
 * custom dialog windows and WinForms file and folder pickers. Most methods follow one pattern:
 * create the view and its view model, set the DataContext and often the main window as Owner, call
 * ShowDialog, then read the dialog result, a value caught by a closure, or the view model's state.
 * Several dialogs are closed by commands this service puts on the view model, and those commands
 * write the local variables the method returns. The filtered booking template dialog is the one
 * place with state kept across calls: its view model sits in a field so the PropertyChanged
 * handler can rebuild the shown list when ShowAllTemplates changes, and the handler is detached
 * after the window closes.
 */
namespace ELNOVAN.UI.Common.DialogService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.FormatProviders.Html;
    using Telerik.Windows.Diagrams.Core;
    using ELNOVAN.Common;
    using ELNOVAN.Common.Betriebsdaten;
    using ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory;
    using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;
    using ELNOVAN.Common.Helper;
    using ELNOVAN.Common.Management;
    using ELNOVAN.Common.WinBiz;
    using ELNOVAN.CP.Cashbook;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService.ConfirmNewFinanceAccountDialog;
    using ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog;
    using ELNOVAN.UI.Common.DialogService.ConfirmOrDenyDialog;
    using ELNOVAN.UI.Common.DialogService.CopyMandantDialog;
    using ELNOVAN.UI.Common.DialogService.ExportSerieSelectDatesDialog;
    using ELNOVAN.UI.Common.DialogService.ExportToDatapoolResultDialog;
    using ELNOVAN.UI.Common.DialogService.ImportCashDialog;
    using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
    using ELNOVAN.UI.Common.DialogService.ImportFinalInventoryDialog;
    using ELNOVAN.UI.Common.DialogService.ImportFromDaldaRiaDialog;
    using ELNOVAN.UI.Common.DialogService.OneClickToDataPoolDialog;
    using ELNOVAN.UI.Common.DialogService.SelectBookingTemplateDialog;
    using ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog;
    using ELNOVAN.UI.Common.DialogService.SelectListItemDialog;
    using ELNOVAN.UI.Common.DialogService.ShowExchangeCurrencyDialog;
    using ELNOVAN.UI.Common.DialogService.WinBizImportDialog;
    using ELNOVAN.UI.Common.Helper;
    using ELNOVAN.UI.Common.ViewModels;

    public class WpfDialogService : IDialogService
    {
        /// <summary>
        /// Holds the view model of the latest SelectFilteredBookingTemplate call so
        /// OnFilteredBookingTemplateChanged can reach it; each call replaces it, and nothing clears
        /// it afterwards.
        /// </summary>
        private FilteredBookingTemplateDialogViewModel filteredBookingTemplateDialogViewModel;

        /// <summary>
        /// Returns true only when the dialog reports OK; Cancel, or a close that leaves
        /// DialogResult null, gives false. With isHtml the message is treated as HTML body content
        /// and shown in a read-only rich text box 350 wide; otherwise it is plain text wrapped at
        /// width 400. Null button texts are handed to DialogParameters as they are.
        /// </summary>
        public bool Confirm(string message, string title, string okButtonContent = null, string cancelButtonContent = null, bool isHtml = false)
        {
            // Written only by the Closed callback; if that callback has not run when the value is
            // read below, it stays null and counts as not confirmed.
            bool? dialogResult = null;

            if (isHtml)
            {
                // The style rules keep links black with no background and no underline, and
                // underline them only on hover and while active.
                const string HtmlStyle = "<html><head><style>" +
                                         "a:link    {color:black; background-color:transparent; text-decoration:none}" +
                                         "a:visited {color:black; background-color:transparent; text-decoration:none}" +
                                         "a:hover   {color:black; background-color:transparent; text-decoration:underline}" +
                                         "a:active  {color:black; background-color:transparent; text-decoration:underline}" +
                                         "</style></head>" +
                                         "<body>";
                // The caller supplies only body content; the wrapper adds the head with the styles
                // and closes body and html, e.g. "Saved" becomes the style block, then "Saved",
                // then "</body></html>".
                message = HtmlStyle + message + "</body></html>";

                var richTextBox = new RadRichTextBox
                {
                    IsReadOnly = true,
                    BorderThickness = new Thickness(0, 0, 0, 0),
                    Width = 350,
                    IsSpellCheckingEnabled = false,
                    DocumentInheritsDefaultStyleSettings = true
                };

                var stackPanel = new StackPanel();
                // The HtmlDataProvider takes the Html string and fills the rich text box it is
                // given; both are placed in the same panel, and that panel is the dialog content.
                stackPanel.Children.Add(new HtmlDataProvider { RichTextBox = richTextBox, Html = message });
                stackPanel.Children.Add(richTextBox);

                RadWindow.Confirm(new DialogParameters
                {
                    CancelButtonContent = cancelButtonContent,
                    OkButtonContent = okButtonContent,
                    Header = title,
                    Content = stackPanel,
                    Owner = Application.Current.MainWindow,
                    Closed = (confirmDialog, eventArgs) => dialogResult = (bool?)eventArgs.DialogResult
                });
            }
            else
            {
                // The plain branch uses the same parameters as the HTML branch, with a wrapping
                // text block as the content.
                RadWindow.Confirm(new DialogParameters
                {
                    CancelButtonContent = cancelButtonContent,
                    OkButtonContent = okButtonContent,
                    Header = title,
                    Content = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Width = 400 },
                    Owner = Application.Current.MainWindow,
                    Closed = (confirmDialog, eventArgs) => dialogResult = (bool?)eventArgs.DialogResult
                });
            }

            // A window closed without a result is handled like Cancel.
            if (dialogResult == null)
            {
                return false;
            }

            return dialogResult.Value;
        }

        /// <summary>
        /// Hands everything on to the three-way dialog unchanged, including null button texts,
        /// which that dialog handles.
        /// </summary>
        public ConfirmOrCancelDialogResult ConfirmOrCancel(string message, string title, bool isHtml = false, string yesButtonString = null, string noButtonString = null, string cancelButtonString = null)
        {
            return ConfirmOrCancelDialog.ConfirmOrCancelDialog.ShowDialog(message, title, isHtml, yesButtonString, noButtonString, cancelButtonString);
        }

        public ConfirmOrDenyDialogResult ConfirmOrDeny(string message, string title, bool isHtml = false, string yesButtonString = null, string noButtonString = null)
        {
            // Only the yes and no texts are forwarded; the final argument is always null here.
            return ConfirmOrDenyDialog.ConfirmOrDenyDialog.ShowDialog(message, title, isHtml, yesButtonString, noButtonString, null);
        }

        /// <summary>
        /// Shows an alert over the main window and returns nothing. The HTML path builds the same
        /// styled document and 350-wide box as Confirm, while plain text is wrapped at width 300
        /// instead of Confirm's 400.
        /// </summary>
        public void Alert(string message, string header, bool isHtml = false)
        {
            if (isHtml)
            {
                const string HtmlStyle = "<html><head><style>" +
                                         "a:link    {color:black; background-color:transparent; text-decoration:none}" +
                                         "a:visited {color:black; background-color:transparent; text-decoration:none}" +
                                         "a:hover   {color:black; background-color:transparent; text-decoration:underline}" +
                                         "a:active  {color:black; background-color:transparent; text-decoration:underline}" +
                                         "</style></head>" +
                                         "<body>";
                message = HtmlStyle + message + "</body></html>";

                var richTextBox = new RadRichTextBox
                {
                    IsReadOnly = true,
                    BorderThickness = new Thickness(0, 0, 0, 0),
                    Width = 350,
                    IsSpellCheckingEnabled = false,
                    DocumentInheritsDefaultStyleSettings = true
                };

                var stackPanel = new StackPanel();
                stackPanel.Children.Add(new HtmlDataProvider { RichTextBox = richTextBox, Html = message });
                stackPanel.Children.Add(richTextBox);

                RadWindow.Alert(new DialogParameters
                {
                    Content = stackPanel,
                    Header = header,
                    Owner = Application.Current.MainWindow
                });
            }
            else
            {
                RadWindow.Alert(new DialogParameters
                {
                    Content = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Width = 300 },
                    Header = header,
                    Owner = Application.Current.MainWindow
                });
            }
        }

        /// <summary>
        /// Asks the user to confirm a new account given by sachkontoNr and sachkontoDescription.
        /// The Saldo entered in the view model is returned only when the dialog closes with true;
        /// cancelling or closing without a result gives (false, null), so no Saldo leaks out of a
        /// cancelled dialog.
        /// </summary>
        public ConfirmNewFinanceAccountDialogResult ConfirmNewFinanceAccount(string sachkontoNr, string sachkontoDescription)
        {
            bool? dialogResult = null;

            var dialog = new ConfirmNewFinanceAccountDialog.ConfirmNewFinanceAccountDialog();
            var viewModel = new ConfirmNewFinanceAccountDialogViewModel
            {
                SachkontoNr = sachkontoNr,
                SachkontoDescription = sachkontoDescription
            };

            dialog.DataContext = viewModel;

            // Attached before ShowDialog so the outcome is caught when the window closes; the
            // check below sees null if no result was set.
            dialog.Closed += (confirmDialog, eventArgs) => dialogResult = (bool?)eventArgs.DialogResult;
            dialog.Owner = Application.Current.MainWindow;
            dialog.ShowDialog();

            if (dialogResult == null || !dialogResult.Value)
            {
                return new ConfirmNewFinanceAccountDialogResult(false, null);
            }

            return new ConfirmNewFinanceAccountDialogResult(dialogResult.Value, viewModel.Saldo);
        }

        /// <summary>
        /// Uses the WinForms folder browser, preselecting selectedPath. It returns the chosen path
        /// on OK and null for any other result, such as Cancel.
        /// </summary>
        public string SelectDirectory(string description, string selectedPath, bool showNewFolderButton)
        {
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

            folderBrowserDialog.Description = description;
            folderBrowserDialog.SelectedPath = selectedPath;
            folderBrowserDialog.ShowNewFolderButton = showNewFolderButton;

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return folderBrowserDialog.SelectedPath;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Opens in the folder of fileName and proposes its file name part. With a null or empty
        /// fileName no start folder is set. Returns the full chosen path on OK, otherwise null.
        /// OverwritePrompt asks before an existing file is replaced, and AddExtension with
        /// DefaultExt appends the extension when the user types none.
        /// </summary>
        public string SaveFileDialog(string title, string fileName, string defaultExt, string filter, int filterIndex = 1)
        {
            var dlg = new System.Windows.Forms.SaveFileDialog();

            if (!string.IsNullOrEmpty(fileName))
            {
                // E.g. "C:\exports\report.csv" gives the start folder "C:\exports" and, below, the
                // proposed name "report.csv"; a bare "report.csv" has an empty directory part, so
                // no start folder takes effect.
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(fileName);
            }

            dlg.CheckPathExists = true;

            dlg.AddExtension = true;
            dlg.DefaultExt = defaultExt;
            dlg.OverwritePrompt = true;
            dlg.ShowHelp = false;
            dlg.Title = title;
            dlg.CheckPathExists = true;
            dlg.FileName = System.IO.Path.GetFileName(fileName);
            dlg.Filter = filter;
            dlg.FilterIndex = filterIndex;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return dlg.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same setup as SaveFileDialog, but the chosen file must already exist (CheckFileExists)
        /// and there is no overwrite prompt. Returns one full path, or null when cancelled.
        /// </summary>
        public string OpenFileDialog(string title, string fileName, string defaultExt, string filter, int filterIndex = 1)
        {
            var dlg = new System.Windows.Forms.OpenFileDialog();

            if (!string.IsNullOrEmpty(fileName))
            {
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(fileName);
            }

            dlg.CheckPathExists = true;

            dlg.AddExtension = true;
            dlg.DefaultExt = defaultExt;
            dlg.ShowHelp = false;
            dlg.Title = title;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.FileName = System.IO.Path.GetFileName(fileName);
            dlg.Filter = filter;
            dlg.FilterIndex = filterIndex;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return dlg.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Multi-select variant: it only uses fileName for the start folder, does not preset a file
        /// name, and filterIndex has no default.
        /// </summary>
        public List<string> OpenFilesDialog(string title, string fileName, string defaultExt, string filter, int filterIndex)
        {
            var dlg = new System.Windows.Forms.OpenFileDialog();

            if (!string.IsNullOrEmpty(fileName))
            {
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(fileName);
            }

            dlg.CheckPathExists = true;

            dlg.AddExtension = true;
            dlg.DefaultExt = defaultExt;
            dlg.ShowHelp = false;
            dlg.Title = title;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Filter = filter;
            dlg.FilterIndex = filterIndex;

            dlg.Multiselect = true;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // FileNames is copied into a new list of full paths; a cancel returns null rather
                // than an empty list, so callers must check for null.
                return new List<string>(dlg.FileNames);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Shows a list of value-type items in a single-column grid and returns the selected item
        /// on a true close; otherwise (false, null). itemFormatString becomes the column's
        /// DataFormatString, so with "{0:N2}" the value 1234.5 shows as 1,234.50 in an English
        /// culture.
        /// </summary>
        public SelectListItemDialogResult<TItemType> SelectListItemDialog<TItemType>(List<TItemType> list, string title = null, string dataColumnHeader = null, string message = null, string itemFormatString = null)
            where TItemType : struct
        {
            bool? dialogResult = null;
            // Fully qualified because the enclosing method has the same name as the dialog class.
            var dialog = new global::ELNOVAN.UI.Common.DialogService.SelectListItemDialog.SelectListItemDialog();
            var viewModel = new SelectListItemDialogViewModel<TItemType>() { ItemsSource = list, DialogTitle = title, DataColumnHeader = dataColumnHeader, DialogMessage = message, ItemFormatString = itemFormatString };
            dialog.DataContext = viewModel;
            // The single column shows each value itself; a column takes no binding from the dialog's view model.
            dialog.dataColumn.Header = viewModel.DataColumnHeader;
            dialog.dataColumn.DataFormatString = viewModel.ItemFormatString;
            dialog.Closed += (confirmDialog, eventArgs) => dialogResult = (bool?)eventArgs.DialogResult;
            dialog.Owner = Application.Current.MainWindow;
            dialog.ShowDialog();

            if (dialogResult == null || !dialogResult.Value)
            {
                return new SelectListItemDialogResult<TItemType>(false, null);
            }

            // SelectedItem is taken from the view model as it stands after the close; it can still
            // be null if the user confirmed without choosing a row.
            return new SelectListItemDialogResult<TItemType>(dialogResult.Value, viewModel.SelectedItem);
        }

        /// <summary>
        /// Shows the business object picker over the caller's view model and returns its
        /// SelectedItem after the window closes. No dialog result is read, so the view model alone
        /// decides what counts as chosen.
        /// </summary>
        public TBindableBase ShowSelectEntityDialog<TBindableBase>(IEditableEntityDialogViewModel<TBindableBase> viewModel)
           where TBindableBase : BindableBase
        {
            var dialog = new SelectBusinessObjectDialog.SelectBusinessObjectDialog();
            dialog.DataContext = viewModel;
            dialog.Owner = Application.Current.MainWindow;
            dialog.ShowDialog();

            // With a null view model the result is default(TBindableBase), which is null under
            // this class constraint.
            if (viewModel == null)
            {
                return default(TBindableBase);
            }

            return viewModel.SelectedItem;
        }

        /// <summary>
        /// Lets the user pick a booking template for the view model's current booking. The filter
        /// text is put into the view model before the dialog is bound, and the select command
        /// applies the template through BookingTemplateHelper.SetBookingTemplate before it closes
        /// the window. Nothing is returned; the effect is left on the view model.
        /// </summary>
        public void SelectBookingTemplate(IAccountViewModelBase viewModel, string filter)
        {
            var dialog = new SelectBookingTemplateDialog.SelectBookingTemplateDialog();
            viewModel.SelectBookingTemplateFilterText = filter;
            dialog.DataContext = viewModel;
            dialog.Owner = Application.Current.MainWindow;

            // This dialog only picks a template, so edit, delete, the switch to all templates and
            // the regex column are hidden.
            dialog.editButton.Visibility = Visibility.Collapsed;
            dialog.deleteButton.Visibility = Visibility.Collapsed;
            dialog.showAllTemplates.Visibility = Visibility.Collapsed;
            dialog.regexColumn.IsVisible = false;
            // Select is enabled only while both a template and a current booking exist; these
            // assignments replace any commands the view model already held.
            viewModel.SelectBookingTemplateCommand = new RelayCommand(
              p => { BookingTemplateHelper.SetBookingTemplate(viewModel); dialog.Close(); },
              p => (viewModel.SelectedBookingTemplate != null && viewModel.CurrentBooking != null));
            // Cancel only closes, so the booking keeps whatever template it had.
            viewModel.CancelSelectBookingTemplateCommand = new RelayCommand(p => { dialog.Close(); }, null);

            dialog.ShowDialog();
        }

        /// <summary>
        /// Shows the given templates, lets the user switch to the complete list, delete or edit
        /// templates, and returns the template picked with the select command. Cancel, closing the
        /// window, or editing returns null; deleting keeps the dialog open.
        /// </summary>
        public BuchungVorlage SelectFilteredBookingTemplate(List<BuchungVorlage> filteredBuchungVorlageList, List<BuchungVorlage> completeBuchungVorlageList, Func<BuchungVorlage, Task> asyncEditAction, bool isRegexVisible = false)
        {
            var dialog = new SelectBookingTemplateDialog.SelectBookingTemplateDialog();
            // Each call puts a new view model into the shared field, and
            // OnFilteredBookingTemplateChanged reads it from there.
            filteredBookingTemplateDialogViewModel = new FilteredBookingTemplateDialogViewModel();
            filteredBookingTemplateDialogViewModel.IsRegexVisible = isRegexVisible;
            // AllBookingTemplates is the working list and starts as the filtered list.
            // AllFilteredBookingTemplates and AllCompleteBookingTemplates keep the two source
            // lists so the working list can be refilled when ShowAllTemplates changes.
            filteredBuchungVorlageList.ForEach(filteredBookingTemplateDialogViewModel.AllBookingTemplates.Add);
            filteredBuchungVorlageList.ForEach(filteredBookingTemplateDialogViewModel.AllFilteredBookingTemplates.Add);
            completeBuchungVorlageList.ForEach(filteredBookingTemplateDialogViewModel.AllCompleteBookingTemplates.Add);

            // The filter text box is hidden; the regex column shows only when isRegexVisible is
            // true.
            dialog.filterText.Visibility = Visibility.Collapsed;
            dialog.regexColumn.IsVisible = filteredBookingTemplateDialogViewModel.IsRegexVisible;
            dialog.DataContext = filteredBookingTemplateDialogViewModel;
            dialog.Owner = Application.Current.MainWindow;

            // Written only by the select command, so every other way of closing leaves it null.
            BuchungVorlage selectedBookingTemplate = null;

            filteredBookingTemplateDialogViewModel.SelectBookingTemplateCommand = new RelayCommand(
              p =>
              {
                  selectedBookingTemplate = filteredBookingTemplateDialogViewModel.SelectedBookingTemplate;
                  dialog.Close();
              },
              p => (filteredBookingTemplateDialogViewModel.SelectedBookingTemplate != null));

            filteredBookingTemplateDialogViewModel.CancelSelectBookingTemplateCommand = new RelayCommand(p => { dialog.Close(); }, null);

            // Removes the template from the displayed list at once, then deletes it on a worker
            // thread for the current security user. The dialog stays open. The template is also
            // removed from the filtered and complete lists.
            filteredBookingTemplateDialogViewModel.DeleteBookingTemplateCommand = new RelayCommand(async (p) =>
            {
                var buchungVorlage = filteredBookingTemplateDialogViewModel.SelectedBookingTemplate;
                // The working list is matched by instance, since it holds the selected object
                // itself.
                filteredBookingTemplateDialogViewModel.AllBookingTemplates.Remove(buchungVorlage);
                // The two source lists may hold other instances of the same template, so they are
                // matched by key.
                filteredBookingTemplateDialogViewModel.AllFilteredBookingTemplates.Where(t => t.BuchungVorlageID == buchungVorlage?.BuchungVorlageID).ToList().ForEach(t => filteredBookingTemplateDialogViewModel.AllFilteredBookingTemplates.Remove(t));
                filteredBookingTemplateDialogViewModel.AllCompleteBookingTemplates.Where(t => t.BuchungVorlageID == buchungVorlage?.BuchungVorlageID).ToList().ForEach(t => filteredBookingTemplateDialogViewModel.AllCompleteBookingTemplates.Remove(t));
                var cashbook = new Cashbook();
                await Task.Run(() => cashbook.DeleteBookingTemplate(buchungVorlage, SecurityUserCache.Current));
            }, null);

            // Runs the caller's edit action for the selected template, and closes the dialog only
            // after the action finishes. No template is recorded as selected, so the method then
            // returns null.
            filteredBookingTemplateDialogViewModel.EditBookingTemplateCommand = new RelayCommand(async (p) =>
            {
                var buchungVorlage = filteredBookingTemplateDialogViewModel.SelectedBookingTemplate;
                await asyncEditAction(buchungVorlage);
                dialog.Close();
            }, null);

            // Attached before the empty-list check, so setting ShowAllTemplates there reaches the
            // handler and refills the working list.
            filteredBookingTemplateDialogViewModel.PropertyChanged += OnFilteredBookingTemplateChanged;

            // With no filtered templates the dialog opens showing the complete list, e.g. an empty
            // filtered list and 12 complete templates show all 12.
            if (!filteredBuchungVorlageList.Any())
            {
                filteredBookingTemplateDialogViewModel.ShowAllTemplates = true;
            }

            dialog.ShowDialog();
            // Detached after the window closes so the handler is no longer attached to this view
            // model; the field still refers to it.
            filteredBookingTemplateDialogViewModel.PropertyChanged -= OnFilteredBookingTemplateChanged;
            return selectedBookingTemplate;
        }

        /// <summary>
        /// Rebuilds the working list whenever ShowAllTemplates changes: it is cleared first, then
        /// filled from the complete list when the flag is true or from the filtered list when it is
        /// false. Changes to other properties are ignored. Templates deleted earlier were removed
        /// from both sources, so they do not come back.
        /// </summary>
        private void OnFilteredBookingTemplateChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("ShowAllTemplates".Equals(e.PropertyName))
            {
                filteredBookingTemplateDialogViewModel.AllBookingTemplates.Clear();
                if (filteredBookingTemplateDialogViewModel.ShowAllTemplates)
                {
                    filteredBookingTemplateDialogViewModel.AllCompleteBookingTemplates.ForEach(filteredBookingTemplateDialogViewModel.AllBookingTemplates.Add);
                }
                else
                {
                    filteredBookingTemplateDialogViewModel.AllFilteredBookingTemplates.ForEach(filteredBookingTemplateDialogViewModel.AllBookingTemplates.Add);
                }
            }
        }

        /// <summary>
        /// Turns an amount in foreign currency into a local amount through a dialog. It returns the
        /// confirmed local amount after VatHelper.RoundVat with step 0.01, or null when cancelled
        /// or closed without a command.
        /// </summary>
        public decimal? ShowExchangeCurrencyDialog(decimal foreignCurrency, decimal? localCurrency = default(decimal?))
        {
            decimal? result = null;
            // Fully qualified because the enclosing method has the same name as the dialog class.
            var dialog = new global::ELNOVAN.UI.Common.DialogService.ShowExchangeCurrencyDialog.ShowExchangeCurrencyDialog();
            var viewModel = new ShowExchangeCurrencyDialogViewModel(foreignCurrency, localCurrency);
            // Both commands detach the view model's own PropertyChanged handler, so it does not
            // stay attached after the dialog ends.
            viewModel.CancelCommand = new RelayCommand(p => { dialog.Close(); viewModel.PropertyChanged -= viewModel.OnPropertyChanged; }, null);
            viewModel.ConfirmCommand = new RelayCommand(p =>
            {
                // A null local amount is confirmed as 0m passed through the rounding, not as null.
                result = VatHelper.RoundVat(viewModel.LocalCurrency != null ? (decimal)viewModel.LocalCurrency : 0m, 0.01m);
                viewModel.PropertyChanged -= viewModel.OnPropertyChanged;
                dialog.Close();
            }, null);
            dialog.DataContext = viewModel;

            dialog.ShowDialog();

            return result;
        }

        /// <summary>
        /// Returns true only when the import/export command ran. That command is enabled while at
        /// least one item is checked; cancelling or closing the window gives false. Activated is
        /// called before the window is shown, while Deactivated runs only from the two commands.
        /// </summary>
        public bool ShowImportExportTaltanorSettingsDialog(ImportExportDialogViewModel viewModel)
        {
            bool returnValue = false;
            var dialog = new ImportExportTaltanorSettingsDialog.ImportExportDialog();
            dialog.DataContext = viewModel;
            viewModel.CancelCommand = new RelayCommand(p =>
            {
                returnValue = false;
                viewModel.Deactivated();
                dialog.Close();
            }, null);
            viewModel.ImportExportCommand = new RelayCommand(
                        p =>
                        {
                            returnValue = true;
                            viewModel.Deactivated();
                            dialog.Close();
                        },
                        p => viewModel.ImportExportItems.Any(i => i.IsChecked));

            viewModel.Activated();
            dialog.ShowDialog();

            return returnValue;
        }

        public bool ShowCashImportDialog(ShowImportCashDialogViewModel viewModel)
        {
            var dialog = new ShowImportCashDialog();
            dialog.DataContext = viewModel;
            dialog.ShowDialog();

            // A DialogResult left null by closing the window counts as false.
            return (bool)(dialog.DialogResult ?? false);
        }

        public bool SelectImportYearDialog(SelectImportYearViewModel viewModel)
        {
            var dialog = new SelectImportYearDialog();
            dialog.DataContext = viewModel;
            dialog.ShowDialog();

            // Same reading as ShowCashImportDialog: null or false gives false.
            return (bool)(dialog.DialogResult ?? false);
        }

        /// <summary>
        /// Same flow as ShowImportExportTaltanorSettingsDialog, with a WinBiz view model; true
        /// means the import command ran.
        /// </summary>
        public bool ShowWinBizImportDialog(WinBizImportDialogViewModel viewModel)
        {
            bool returnValue = false;
            // Uses the same view as the Taltanor settings dialog, with the same rules for enabling
            // the buttons and for activation.
            var dialog = new ImportExportTaltanorSettingsDialog.ImportExportDialog();
            dialog.DataContext = viewModel;
            viewModel.CancelCommand = new RelayCommand(p =>
            {
                returnValue = false;
                viewModel.Deactivated();
                dialog.Close();
            }, null);
            viewModel.ImportExportCommand = new RelayCommand(
                        p =>
                        {
                            returnValue = true;
                            viewModel.Deactivated();
                            dialog.Close();
                        },
                        p => viewModel.ImportExportItems.Any(i => i.IsChecked));

            viewModel.Activated();
            dialog.ShowDialog();

            return returnValue;
        }

        /// <summary>
        /// Returns the start and end dates only when the window closed with DialogResult true;
        /// otherwise both dates are null.
        /// </summary>
        public ExportSerieSelectDatesResult ShowExportSerieSelectDates()
        {
            var viewModel = new ExportSerieSelectDatesDialogViewModel();
            var dialog = new ExportSerieSelectDatesDialogView();
            dialog.DataContext = viewModel;

            dialog.ShowDialog();

            // The pattern "is true" matches neither false nor null, so closing without a result
            // counts as cancel.
            if (dialog.DialogResult is true)
            {
                return new ExportSerieSelectDatesResult(true, viewModel.StartDate, viewModel.EndDate);
            }

            return new ExportSerieSelectDatesResult(false, null, null);
        }

        /// <summary>
        /// On a true close it returns a new list of the checked SubItems; otherwise an empty list,
        /// never null, so callers can iterate in both cases.
        /// </summary>
        public ImportFinalInventoryDialogResult ShowImportFromFinalInventoryDialog(List<MandantSetting> mandantSettings)
        {
            var viewModel = new ImportFinalInventoryDialogViewModel(mandantSettings);
            var dialog = new ImportFinalInventoryDialogView();
            dialog.DataContext = viewModel;

            dialog.ShowDialog();

            if (dialog.DialogResult is true)
            {
                return new ImportFinalInventoryDialogResult(
                    true,
                    new List<ImportFinalInventoryItem>(viewModel.SubItems.Where(i => i.IsChecked)));
            }

            return new ImportFinalInventoryDialogResult(false, new List<ImportFinalInventoryItem>());
        }

        /// <summary>
        /// Same flow as ShowImportFromFinalInventoryDialog, for DaldaRia items.
        /// </summary>
        public ImportFromDaldaRiaDialogResult ShowImportFromDaldaRiaDialog(List<MandantSetting> mandantSettings)
        {
            var viewModel = new ImportFromDaldaRiaDialogViewModel(mandantSettings);
            var dialog = new ImportFromDaldaRiaDialogView();
            dialog.DataContext = viewModel;

            dialog.ShowDialog();

            if (dialog.DialogResult is true)
            {
                return new ImportFromDaldaRiaDialogResult(
                    true,
                    new List<ImportFromDaldaRiaItem>(viewModel.SubItems.Where(i => i.IsChecked)));
            }

            return new ImportFromDaldaRiaDialogResult(false, new List<ImportFromDaldaRiaItem>());
        }

        /// <summary>
        /// On cancel the number is 0 and the description empty, so callers should check the success
        /// flag rather than these values.
        /// </summary>
        public CopyMandantDialogResult ShowCopyMandantDialog()
        {
            var viewModel = new CopyMandantDialogViewModel();
            var dialog = new CopyMandantDialogView();
            dialog.DataContext = viewModel;

            dialog.ShowDialog();

            if (dialog.DialogResult is true)
            {
                return new CopyMandantDialogResult(true, viewModel.MandantNumber, viewModel.MandantDescription);
            }

            return new CopyMandantDialogResult(false, 0, string.Empty);
        }

        /// <summary>
        /// Only displays the outcome of a data pool export and returns nothing. All flags and
        /// results go to the view model; daldaRiaResultCode is -1 when the caller gives none.
        /// </summary>
        public void ShowExportToDataPoolResult(bool isCashTransmitted, DataPoolExportResult result, bool isInvetoriesWritten = false, WriteInventoriesResult writeInventoriesResult = null, bool isWinBizTransmitted = false, WinBizDataPoolResult winBizResult = null, bool isDaldaRiaTransmitted = false, int daldaRiaResultCode = -1)
        {
            var viewModel = new ExportToDatapoolDialogViewModel(
                isCashTransmitted,
                result,
                isInvetoriesWritten,
                writeInventoriesResult,
                isWinBizTransmitted,
                winBizResult,
                isDaldaRiaTransmitted,
                daldaRiaResultCode);
            var dialog = new ExportToDatapoolResultDialogWindow() { Owner = Application.Current.MainWindow };
            dialog.DataContext = viewModel;

            dialog.ShowDialog();
        }

        /// <summary>
        /// Returns the user's choices only on a true close, and false with nothing else otherwise.
        /// AteSharedPath is read back from the view model rather than taken from the argument.
        /// </summary>
        public OneClickToDataPoolResult ShowOneClickToDataPoolDialog(bool hasWinBiz = true, bool hasDaldaRia = true, string ateSharedPath = null)
        {
            var viewModel = new OneClickToDataPoolDialogViewModel(hasWinBiz, hasDaldaRia, ateSharedPath);
            var dialog = new OneClickToDataPoolDialogWindow() { Owner = Application.Current.MainWindow };
            dialog.DataContext = viewModel;

            dialog.ShowDialog();

            if (dialog.DialogResult is true)
            {
                return new OneClickToDataPoolResult(true, viewModel.IsCashChecked, viewModel.IsWriteInventoriesChecked, viewModel.IsWinBizChecked, viewModel.IsDaldaRiaChecked, viewModel.AteSharedPath);
            }

            return new OneClickToDataPoolResult(false);
        }
    }
}

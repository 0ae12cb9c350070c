/*
 * Reads the plan, centchg and vat_type dbf tables through the Visual FoxPro OLE DB provider and
 * hands them to ManagementImport for the current mandant. ExecuteAsync runs ImportWinBiz, which
 * loads the stored bit mask of import parts and repeats the selection dialog until the choice is
 * consistent or cancelled. It then checks the needed files, compares the dos_info mandant number
 * with the current one, and serializes and compresses a DataSet of the three tables. Progress and
 * completion come back through the StatusChanged and ActionFinished handlers, which read
 * databasePath and ImportOrders, so both are set before the import starts. HandleError shows
 * failures from either stage.
 */
namespace ELNOVAN.UI.Management.Commands.Mandants
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Xml.Serialization;
    using ELNOVAN.Common;
    using ELNOVAN.Common.Events;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.Common.Helper;
    using ELNOVAN.Common.Localization;
    using ELNOVAN.Common.Management;
    using ELNOVAN.CP.Management;
    using ELNOVAN.UI.Common;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
    using ELNOVAN.UI.Common.DialogService.WinBizImportDialog;
    using ELNOVAN.UI.Common.Localization;
    using ELNOVAN.UI.Management.Localization;
    using ELNOVAN.UI.Management.ViewModels.Mandants;

    /// <summary>
    /// Klass ImportWinBizDatabaseCommand
    /// </summary>
    public class ImportWinBizDatabaseCommand : BaseAsyncProgressCommand
    {
        /// <summary>
        /// Supplies the busy indicator, progress fields, paging values and the MandantList
        /// collection that is refreshed after a successful import.
        /// </summary>
        private MandantOverviewListViewModelBase viewModel;
        /// <summary>
        /// Created in each ImportWinBiz run from the stored mask; GetOrder reads its checked items
        /// after every dialog round.
        /// </summary>
        private WinBizImportDialogViewModel winBizImportDialogViewModel;
        private int importOrders;
        /// <summary>
        /// Set from the command parameter in ImportWinBiz; OnActionFinished saves it as the import
        /// path setting, and HandleError puts it into the version error text.
        /// </summary>
        private string databasePath;

        /// <summary>
        /// Initializes a new instance of the ImportWinBizDatabaseCommand class.
        /// </summary>
        public ImportWinBizDatabaseCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Bit mask of the selected import parts, built by summing GetOrder results; it is passed
        /// to ImportWinBizDatabaseAsync and saved as the import order setting after success.
        /// </summary>
        public int ImportOrders { get; set; }

        /// <summary>
        /// Determines whether the command can execute.
        /// </summary>
        /// <param name="parameter">command paremeter</param>
        /// <returns>true if can execute</returns>
        public override bool CanExecute(object parameter)
        {
            // The parameter must be a non-blank string, which is the directory that
            // SelectWinBizDatabaseCommand passes.
            return this.viewModel != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter);
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // The check is repeated here, so a null or blank parameter ends the command without
            // any message.
            if (this.CanExecute(parameter))
            {
                // import
                var importResult = await ImportWinBiz(parameter);
                if (!importResult.Success)
                {
                    // Covers validation failures and exceptions caught in ImportWinBiz; a
                    // cancelled dialog returns Success true and shows nothing.
                    this.HandleError(importResult);
                }
            }
        }

        /// <summary>
        /// Success in the returned result means the data was handed to ManagementImport or the user
        /// cancelled; a failure carries Message text that HandleError maps to an alert. An error
        /// text reported later by the import arrives through OnActionFinished instead.
        /// </summary>
        private async Task<ImportWinBizCommandResult> ImportWinBiz(object parameter)
        {
            // get last selected import orders
            var importOrdersSetting = await new ELNOVAN.CP.Management.Management().GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.WinBiz9ImportOrder);
            // A missing or empty setting falls back to the binary string 101010 parsed in base 2,
            // which is 42, turned back into a string so both branches go through GetInt32.
            ImportOrders = ((importOrdersSetting != null && !string.IsNullOrEmpty(importOrdersSetting.StringValue)) ? importOrdersSetting.StringValue : Convert.ToInt32("101010", 2).ToString()).GetInt32();
            winBizImportDialogViewModel = new WinBizImportDialogViewModel(ImportOrders);
            ShouldStop = false;
            // ShouldStop comes from the base command; a cancelled dialog sets it and ends the
            // loop, while a consistent selection leaves it false and breaks out.
            while (!ShouldStop)
            {
                this.ShouldStop = !DialogService.Current.ShowWinBizImportDialog(winBizImportDialogViewModel);
                if (!this.ShouldStop)
                {
                    // Every item type gets a distinct bit, so the sum equals a bitwise OR of the
                    // checked items; for example, only AdresseData and FibuKontenPlanMwstCodesData
                    // checked yields the bits for positions 1 and 2 and nothing else.
                    ImportOrders = GetOrder(WinBizImportExportItemType.AdresseData, 1);
                    ImportOrders += GetOrder(WinBizImportExportItemType.FibuKontenPlanMwstCodesData, 2);
                    ImportOrders += GetOrder(WinBizImportExportItemType.DebitorAndKreditorenData, 3);
                    ImportOrders += GetOrder(WinBizImportExportItemType.CostunitData, 4);
                    ImportOrders += GetOrder(WinBizImportExportItemType.SalesOutputData, 5);
                    ImportOrders += GetOrder(WinBizImportExportItemType.PurchaseInputData, 6);

                    // check order
                    string message = string.Empty;
                    // Each check pairs the bit numbers given to GetOrder: position 2
                    // (FibuKontenPlanMwstCodesData) needs 1 (AdresseData), 4 (CostunitData) needs
                    // 3 (DebitorAndKreditorenData), and 6 (PurchaseInputData) needs 5
                    // (SalesOutputData). All failing pairs are appended into one message.
                    if (ImportOrders.IsBitSet(2) && !ImportOrders.IsBitSet(1))
                    {
                        message += CommonLocalization.WinBizImportError1;
                    }

                    if (ImportOrders.IsBitSet(4) && !ImportOrders.IsBitSet(3))
                    {
                        message += CommonLocalization.WinBizImportError2;
                    }

                    if (ImportOrders.IsBitSet(6) && !ImportOrders.IsBitSet(5))
                    {
                        message += CommonLocalization.WinBizImportError3;
                    }

                    // An invalid choice shows the alert and reopens the dialog with the same view
                    // model. A valid choice sets the busy indicator, which HandleError or
                    // OnActionFinished clears later.
                    if (!string.IsNullOrEmpty(message))
                    {
                        DialogService.Current.Alert(CommonLocalization.Error + message, CommonLocalization.WinBizImportTitle, true);
                    }
                    else
                    {
                        // continue
                        viewModel.ManagementViewModel.IsBusy = true;
                        break;
                    }
                }
            }

            if (this.ShouldStop)
            {
                // Cancelling counts as success, so ExecuteAsync shows no error.
                return new ImportWinBizCommandResult { Success = true };
            }

            ImportWinBizCommandResult result = new ImportWinBizCommandResult();
            // The parameter serves both as the directory of the tables and as the first guess for
            // where dos_info.dbf lives.
            string databaseParentPath = parameter as string;
            this.databasePath = parameter as string;

            DataSet dataSet = new DataSet();
            dataSet.DataSetName = "winbiz";
            try
            {
                // If the parent of the chosen directory holds dos_info.dbf, that file is read from
                // there. For example, choosing D:\data\m7 while D:\data\dos_info.dbf exists reads
                // dos_info from D:\data. Any exception here, such as a root path whose parent is
                // null, is ignored and the chosen directory is kept.
                string databaseParentFullPath = Directory.GetParent(databaseParentPath).FullName;
                if (File.Exists(Path.Combine(databaseParentFullPath, "dos_info.dbf")))
                {
                    databaseParentPath = databaseParentFullPath;
                }
            }
            catch
            {
            }

            try
            {
                StringBuilder missingFiles = new StringBuilder();
                // Every missing file adds a "<br />" line with its full path, so one message lists
                // them all. dos_info.dbf is looked up in the resolved parent path, and the other
                // three files in the chosen directory.
                if (!File.Exists(Path.Combine(databaseParentPath, "dos_info.dbf")))
                {
                    missingFiles.AppendLine("<br />" + Path.Combine(databaseParentPath, "dos_info.dbf"));
                }

                if (!File.Exists(Path.Combine(this.databasePath, "plan.dbf")))
                {
                    missingFiles.AppendLine("<br />" + Path.Combine(this.databasePath, "plan.dbf"));
                }

                if (!File.Exists(Path.Combine(this.databasePath, "centchg.dbf")))
                {
                    missingFiles.AppendLine("<br />" + Path.Combine(this.databasePath, "centchg.dbf"));
                }

                if (!File.Exists(Path.Combine(this.databasePath, "vat_type.dbf")))
                {
                    missingFiles.AppendLine("<br />" + Path.Combine(this.databasePath, "vat_type.dbf"));
                }

                // Any missing file ends the import before a connection is opened. The message is
                // formatted with the path, the file list, the current year, the mandant number and
                // the year again.
                if (missingFiles != null && missingFiles.Length > 0)
                {
                    result.Success = false;
                    result.Message = string.Format(ManagementLocalization.ImportFromWinBizErrDirectory, this.databasePath, missingFiles.ToString(), SecurityUserCache.Current.CurrentYear, SecurityUserCache.Current.CurrentMandant.MandantNumber, SecurityUserCache.Current.CurrentYear);
                    return result;
                }

                // The value stays 0 when dos_info cannot be opened or has no rows, so the later
                // comparison fails unless the current mandant number is 0.
                int mandantNumber = 0;

                // read dos_info
                OleDbConnection dos_infoConnection = new OleDbConnection(string.Format("Provider=VFPOLEDB.1;Data Source={0};", databaseParentPath));
                // With a directory as the data source, the provider exposes each dbf file in it as
                // a table. If the provider cannot be loaded, the exception text names VFPOLEDB.1,
                // which HandleError turns into the provider alert.
                OleDbCommand dos_infoCommand = new OleDbCommand("SELECT * FROM DOS_INFO;", dos_infoConnection);
                OleDbDataAdapter dos_infoDataAdapter = new OleDbDataAdapter(dos_infoCommand);
                // Open and Fill are blocking calls, so they run through Task.Run and each await
                // continues after the call finishes.
                await Task.Run(() => dos_infoConnection.Open());
                if (dos_infoConnection.State == ConnectionState.Open)
                {
                    await Task.Run(() => dos_infoDataAdapter.Fill(dataSet, "DOS_INFO"));
                    // Only the first row is used. The decimal casts need the numeric columns to
                    // arrive as decimal; otherwise the cast throws and the outer catch reports its
                    // message.
                    foreach (DataRow row in dataSet.Tables["DOS_INFO"].Rows)
                    {
                        int dos_year = Convert.ToInt32((decimal)row["dos_exerci"]);
                        mandantNumber = Convert.ToInt32((decimal)row["dos_numero"]);
                        string dos_name = row["dos_name"].ToString();
                        break;
                    }

                    dos_infoDataAdapter.Dispose();
                    dos_infoConnection.Close();
                }

                // read data
                OleDbConnection winBizConnection = new OleDbConnection(string.Format("Provider=VFPOLEDB.1;Data Source={0};", this.databasePath));
                // The column aliases give the names the import expects, and every table aliases
                // its status flag as Aktiv so the inversion below finds it.
                OleDbCommand command = new OleDbCommand(@"select numero as SachkontoNr, compte as Description, pla_status as Aktiv, pla_cc as DefaultKostenkontoNr, pla_tvatyp as VatTyp, pla_tvatx as TvaTx, pla_tvabn as TvaAbn, pla_tvamod as TvaMod, pla_vtcode as VtCode from plan", winBizConnection);
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(command);
                await Task.Run(() => winBizConnection.Open());
                if (winBizConnection.State == ConnectionState.Open)
                {
                    await Task.Run(() => dataAdapter.Fill(dataSet, "Sachkonto"));
                    // The same adapter and open connection are reused by swapping CommandText
                    // before each Fill. A centchg table without cc_status makes this query fail
                    // with that name in the message, which HandleError reports as the version
                    // error.
                    dataAdapter.SelectCommand.CommandText = @"select cc_numéro as KostenkontoNr, cc_texte as Description, cc_status as Aktiv from centchg;";
                    await Task.Run(() => dataAdapter.Fill(dataSet, "Kostenkonto"));

                    // The description column follows the user language, checked in this order:
                    // empty or containing "de" gives vt_text2, then "fr" vt_text, "it" vt_text3
                    // and "en" vt_text4. For example, "it-CH" gives vt_text3, and an unmatched
                    // language keeps vt_text.
                    string filterLanguage = "vt_text";
                    if (string.IsNullOrWhiteSpace(SecurityUserCache.Current.Language) || SecurityUserCache.Current.Language.Contains("de"))
                    {
                        filterLanguage = "vt_text2";
                    }
                    else if (SecurityUserCache.Current.Language.Contains("fr"))
                    {
                        filterLanguage = "vt_text";
                    }
                    else if (SecurityUserCache.Current.Language.Contains("it"))
                    {
                        filterLanguage = "vt_text3";
                    }
                    else if (SecurityUserCache.Current.Language.Contains("en"))
                    {
                        filterLanguage = "vt_text4";
                    }

                    // vt_text is always kept as DescriptionDefault next to the language-specific
                    // Description.
                    dataAdapter.SelectCommand.CommandText = "select vt_intcde as Code, vt_text as DescriptionDefault, " + filterLanguage + " as Description, vt_disable as Aktiv, vt_bn as Art, vt_tx as Satz, vt_mod as Mod, vt_code as VtCode from vat_type;";
                    await Task.Run(() => dataAdapter.Fill(dataSet, "Mehrwertsteuern"));
                    dataAdapter.Dispose();
                    winBizConnection.Close();

                    // trim string
                    try
                    {
                        // Trims every string cell and inverts every "Aktiv" column, because the
                        // source flags are stored the other way round. A failure on any cell
                        // aborts the import and is reported as an error.
                        foreach (DataTable table in dataSet.Tables)
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                foreach (DataColumn column in table.Columns)
                                {
                                    if (column.DataType == typeof(string))
                                    {
                                        // A DBNull cell gives an empty ToString, so nulls in
                                        // string columns become empty strings; other values lose
                                        // their leading and trailing white space.
                                        row[column] = string.IsNullOrEmpty(row[column].ToString()) ? string.Empty : row[column].ToString().Trim();
                                    }

                                    // invert aktiv
                                    if (string.Equals(column.Caption, "Aktiv", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        // Caption defaults to the column name, so this matches the
                                        // Aktiv aliases in all three tables whatever their data
                                        // type, and a bool is written back.
                                        row[column] = !Convert.ToBoolean(row[column]);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        throw;
                    }

                    // Commits the edits so every row is in the Unchanged state before the DataSet
                    // is serialized.
                    await Task.Run(() => dataSet.AcceptChanges());

                    // check mandant nummer
                    if (SecurityUserCache.Current.CurrentMandant.MandantNumber != mandantNumber)
                    {
                        // If the current mandant number differs from dos_numero, the import stops
                        // after the tables are read, and the message shows both numbers.
                        result = new ImportWinBizCommandResult();
                        result.Success = false;
                        result.Message = string.Format(ManagementLocalization.ImportMandantErrorDifferentMandantNr, SecurityUserCache.Current.CurrentMandant.MandantNumber, mandantNumber);
                        return result;
                    }

                    ManagementImport managementImport = new ManagementImport();
                    using (MemoryStream memoryStream = new MemoryStream())
                    using (TextWriter tw = new StreamWriter(memoryStream))
                    {
                        // The DataSet is written as XML into the memory stream, read back as a
                        // UTF-8 string, and then compressed by Zip.CompressString before it is
                        // sent.
                        XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
                        await Task.Run(() => serializer.Serialize(tw, dataSet));

                        string resultString = Encoding.UTF8.GetString(memoryStream.ToArray());
                        resultString = Zip.CompressString(resultString);

                        // The handlers are attached before the call, so progress and the
                        // completion event reach this command during ImportWinBizDatabaseAsync.
                        managementImport.StatusChanged += this.OnStatusChanged;
                        managementImport.ActionFinished += this.OnActionFinished;
                        // Success here only means the call returned; an error text from the import
                        // arrives in OnActionFinished and is shown there.
                        await managementImport.ImportWinBizDatabaseAsync(resultString, SecurityUserCache.Current, this.ImportOrders);
                        result.Success = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception from the file checks, the provider, the casts or the serialization
                // becomes the message that HandleError inspects.
                result.Success = false;
                result.Message = exception.Message;
                return result;
            }

            return result;
        }

        private void OnStatusChanged(object sender, StatusChangedEventArgs statusChangedEventArgs)
        {
            // Progress and status text go straight to the view model that drives the busy display.
            this.viewModel.ManagementViewModel.Progress = statusChangedEventArgs.Progress;
            this.viewModel.ManagementViewModel.BusyContentName = statusChangedEventArgs.StatusText;
        }

        /// <summary>
        /// Runs when ManagementImport raises ActionFinished. A non-empty ErrorText is shown through
        /// HandleError on the dispatcher. Otherwise the path and mask are saved as mandant
        /// settings, the account cache is reset, and the account count, the current mandant and the
        /// current page of mandants are loaded off the UI thread, then applied on the dispatcher.
        /// </summary>
        private async void OnActionFinished(object sender, ActionFinishedEventArgs actionFinishedEventArgs)
        {
            // The busy indicator is cleared first, in both the error and the success branch.
            this.viewModel.ManagementViewModel.IsBusy = false;

            string mandantExportResult = actionFinishedEventArgs.ErrorText;
            if (!string.IsNullOrEmpty(mandantExportResult))
            {
                Application.Current.Dispatcher.Invoke(() => this.HandleError(new ImportWinBizCommandResult { Success = false, Message = actionFinishedEventArgs.ErrorText }));
            }
            else
            {
                // save database path - save settings to database
                ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
                // Saving WinBiz9ImportOrder lets ImportWinBiz preselect the same parts next time;
                // WinBiz9ImportPath is the default directory that SelectWinBizDatabaseCommand
                // reads.
                await management.SaveMandantSettingsAsync(new List<MandantSetting> { new MandantSetting { Key = MandantSettingStrings.WinBiz9ImportPath, Value = this.databasePath, MandantID = SecurityUserCache.Current.CurrentMandant.MandantID } }, SecurityUserCache.Current);
                await management.SaveMandantSettingsAsync(new List<MandantSetting> { new MandantSetting { Key = MandantSettingStrings.WinBiz9ImportOrder, Value = this.ImportOrders.ToString(), MandantID = SecurityUserCache.Current.CurrentMandant.MandantID } }, SecurityUserCache.Current);

                // Reset so that later reads do not use accounts cached before the import.
                AccountsCache.ResetCache();

                CP.Accounting.Accounting accouting = new CP.Accounting.Accounting();
                // The new count replaces SecurityUserCache.Current.AccountCount, which
                // SelectWinBizDatabaseCommand checks for zero.
                long accountCount = await Task.Run(() => accouting.CountNominalAccounts(SecurityUserCache.Current.CurrentMandant.MandantID, true));

                // update mandants
                ELNOVAN.Common.Management.Mandant mandant = await Task.Run(() => management.GetMandant(SecurityUserCache.Current.CurrentMandant.MandantID, SecurityUserCache.Current));

                // A page size of 0 falls back to the last one used. For example, MandantPageSize 0
                // and LastMandantPageSize 25 load 25 mandants of the current page index with the
                // current search pattern.
                int pageSize = viewModel.MandantPageSize > 0 ? viewModel.MandantPageSize : viewModel.LastMandantPageSize;
                int pageIndex = viewModel.MandantPageIndex;
                List<ELNOVAN.Common.Management.Mandant> mandantList = await Task.Run(() => management.GetMandants(SecurityUserCache.Current, false, viewModel.MandantListSearchPattern, pageSize, pageIndex));

                // The user cache, the bound MandantList and the success alert are all updated
                // through the application dispatcher.
                Application.Current.Dispatcher.Invoke(() =>
                       {
                           // writte data to view
                           SecurityUserCache.Current.AccountCount = accountCount;
                           SecurityUserCache.Current.CurrentMandant = mandant;

                           // reload mandants
                           this.viewModel.MandantList.Clear();
                           foreach (var mandantResult in mandantList)
                           {
                               this.viewModel.MandantList.Add(mandantResult);
                           }

                           // success dialog
                           DialogService.Current.Alert(ManagementLocalization.ImportFromWinBizSuccess, ManagementLocalization.ImportFromWinBizSuccessTitle, false);
                       });
            }
        }

        /// <summary>
        /// Clears the busy indicator, then picks the alert by message text, ignoring case:
        /// "VFPOLEDB.1" gives the provider error, "cc_status" gives the version error with
        /// databasePath, and any other text is shown as it is.
        /// </summary>
        private void HandleError(ImportWinBizCommandResult result)
        {
            this.viewModel.ManagementViewModel.IsBusy = false;
            if (result != null && !result.Success)
            {
                string resultMessage = result.Message;
                if (resultMessage.IndexOf("VFPOLEDB.1", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    DialogService.Current.Alert(ManagementLocalization.ImportFromWinBizErrProvider, ManagementLocalization.Error, true);
                }
                else if (resultMessage.IndexOf("cc_status", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    DialogService.Current.Alert(string.Format(ManagementLocalization.ImportFromWinBizErrVersion, this.databasePath), ManagementLocalization.Error, false);
                }
                else
                {
                    // The third Alert argument is true only when the message contains "<p>".
                    DialogService.Current.Alert(result.Message, ManagementLocalization.Error, result.Message.Contains("<p>"));
                }
            }
        }

        /// <summary>
        /// Returns a value with only the given bit turned on when the dialog item of that type is
        /// checked, and 0 when it is unchecked or not in the list.
        /// </summary>
        private int GetOrder(WinBizImportExportItemType type, int bit)
        {
            WinBizImportExportItem item = this.winBizImportDialogViewModel.ImportExportItems.ToList().Find(i => i.Type == type);
            return item != null && item.IsChecked ? 0.TurnBitPositionOn(bit) : 0;
        }
    }
}

/*
 * Imports data for the current client from a cash database file, which is read through OleDb. It
 * first rejects a deleted client and proposes a file based on a stored folder setting. Once the
 * user picks a file, its client table is checked against the current client, and the server is
 * asked whether booking/banking or inventory data already exists. The user then picks which of the
 * two imports to run in a checklist dialog. The actual imports are handed to
 * ImportMandantFromCashCommand and ImportInventarCommand. CommandFinished handlers chain them:
 * when both are chosen, inventory follows cash, and the last import finished offers a WinBiz
 * import.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.DialogService.ImportCashDialog;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class SelectMandantImportFromCashCommand : BaseAsyncCommand
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The field is shared by ExecuteAsync and the finished handlers. The handlers reuse it to
        /// start follow-up commands.
        /// </summary>
        private MandantOverviewListViewModelBase viewModel;
        /// <summary>
        /// It is created per run in ExecuteAsync and read later by
        /// ImportMandantFromCashCommandOnCommandFinished, so it must be set before the cash import
        /// can finish.
        /// </summary>
        private ImportInventarCommand importInventarCommand;
        /// <summary>
        /// The chosen path is kept in a field because the event handler that starts the inventory
        /// import after the cash import needs it.
        /// </summary>
        private string file;

        public SelectMandantImportFromCashCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // This is declared outside the try block but is only assigned inside the file-selected
            // branch, which is also the only place it is read.
            ELNOVAN.Common.Management.InventarDataResult hasInventarDataResult;
            Log.Debug("SelectMandantImportFromCashCommand => Started.");
            // The deleted-client check runs before IsBusy is set, so this early exit leaves
            // nothing to reset.
            if (SecurityUserCache.Current.CurrentMandant.IsDeleted)
            {
                Log.Debug("SelectMandantImportFromCashCommand => Cannot import to a deleted mandant. Stopping command.");
                DialogService.Current.Alert(string.Format(ManagementLocalization.ImportMandantErrorMandantIsDeleted, SecurityUserCache.Current.CurrentMandant.MandantNumber), ManagementLocalization.Error, true);
                return;
            }
            // From here on, the outer catch clears IsBusy again and rethrows if anything throws.
            viewModel.ManagementViewModel.IsBusy = true;
            try
            {

            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
            string title = string.Format(ManagementLocalization.ImportMandantFromCash, SecurityUserCache.Current.CurrentMandant.MandantNumber);

            Log.Debug("SelectMandantImportFromCashCommand => Loading the mandant setting from the database.");
            var setting = await management.GetMandantSettingAsync(SecurityUserCache.Current, ELNOVAN.Common.Localization.MandantSettingStrings.MandantImportFromCashPath);
            Log.Debug(string.Format("SelectMandantImportFromCashCommand => Finished loading the mandant setting from the database. Key: {0}, Value: {1}", setting?.Key, setting?.Value));
            // With no setting, or an empty value, the path stays empty, so Path.Combine yields
            // just the proposed file name. The dialog then falls back to its default folder.
            string path = setting != null && !string.IsNullOrEmpty(setting.StringValue) ? setting.StringValue : string.Empty;
            string fileNameSchema = string.Format(ManagementLocalization.ImportMandantFromCashFileNameSchema, SecurityUserCache.Current.CurrentMandant.MandantNumber.ToString(), ManagementLocalization.ImportMandantFromCashDefaultExt);
            string fileName = Path.Combine(path, fileNameSchema);
            // The filter index is handed to the file dialog. The values 1, 2 and 3 follow the
            // three proposals tried below in turn: the client-specific file name, then "*.mdb",
            // then "*.*".
            int filterindex = 1;

            try
            {
                if (!File.Exists(fileName))
                {
                    filterindex = 2;
                    fileName = Path.Combine(path, "*.mdb");
                    if (!File.Exists(fileName))
                    {
                        filterindex = 3;
                        fileName = Path.Combine(path, "*.*");
                    }
                }
            }
            catch (Exception e)
            {
                // Path.Combine can throw on illegal characters in the stored folder. In that case
                // the dialog still opens, with whatever fileName and filterindex held when the
                // exception occurred.
                Log.Warn($"SelectMandantImportFromCashCommand => Could not combine path. FileName: {fileName}, Pfad: {path}, FilterIndex: {filterindex}, Message: {e.Message}, StackTrace: {e.StackTrace}");
            }

            Log.Debug($"SelectMandantImportFromCashCommand => Starting open file dialog. FileName: {fileName}, Pfad: {path}, FilterIndex: {filterindex}.");

            // An empty or null result means the dialog was cancelled, and only IsBusy is reset.
            file = DialogService.Current.OpenFileDialog(title, fileName, ManagementLocalization.ImportMandantFromCashDefaultExt, ManagementLocalization.ImportMandantFromCashPathFilter, filterindex);
            Log.Debug($"SelectMandantImportFromCashCommand => Finished opening file dialog. Selected File: {file}, FileName: {fileName}, Pfad: {path}, FilterIndex: {filterindex}.");

            if (!string.IsNullOrEmpty(file))
            {
                var importCashCommand = new ImportMandantFromCashCommand(viewModel);
                // A new pair of commands is built on every run. The event subscriptions further
                // down therefore attach to fresh instances and cannot pile up across runs.
                importInventarCommand = new ImportInventarCommand(viewModel);

                // A true result means the import must stop. CheckMandantNumberAsync has already
                // shown the error to the user, so this branch only logs and returns. A true
                // result also comes back when reading the file threw, after that error has been
                // reported.
                var isMandantNumberValid = await CheckMandantNumberAsync(file, importCashCommand);
                if (isMandantNumberValid == true)
                {                        
                    Log.Warn($"SelectMandantImportFromCashCommand => Starting open file dialog. Selected File: {file}, FileName: {fileName}, Pfad: {path}, FilterIndex: {filterindex}.");
                    return;
                }

                // All four lookups run one after another while IsBusy is still true. The two
                // HasData calls read the chosen file; the other two ask the server about the
                // current client.
                var bookingBankingDataResult = await management.HasBookingBankingDataAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID);

                bool hasCash = await importCashCommand.HasData(file);
                bool hasInventar = await importInventarCommand.HasData(file);

                hasInventarDataResult = await management.HasInventarDataAsync(SecurityUserCache.Current);

                // Busy is cleared before the checklist dialog so the user can interact with it.
                viewModel.ManagementViewModel.IsBusy = false;

                List<ImportItem> importItems = new List<ImportItem>();
                // When data was imported before, the label gets the "already imported" suffix.
                // IsChecked below looks items up by this same DisplayText, so the label must be
                // read back from the item rather than rebuilt.
                ImportItem importCashItem = new ImportItem((bookingBankingDataResult.IsImportedBefore ? 
                    (ManagementLocalization.ImportCash + " " + ManagementLocalization.AlreadyImported) : 
                    ManagementLocalization.ImportCash), hasCash, false, bookingBankingDataResult.IsImportedBefore);

                ImportItem importeInventarItem = new ImportItem((hasInventarDataResult.IsImportedBefore ?
                    (ManagementLocalization.ImportEInventar + " " + ManagementLocalization.AlreadyImported) :
                    ManagementLocalization.ImportEInventar), hasInventar, false, hasInventarDataResult.IsImportedBefore);
               
                importItems.Add(importCashItem);
                importItems.Add(importeInventarItem);

                // Each item carries the file's HasData result and the server's IsImportedBefore
                // flag. The dialog view model also gets hasCash separately.
                ShowImportCashDialogViewModel dialogViewModel = new ShowImportCashDialogViewModel(importItems, hasCash);

                // A false result means the user cancelled; IsBusy is already false at this point.
                if (!DialogService.Current.ShowCashImportDialog(dialogViewModel))
                {
                    Log.Debug("SelectMandantImportFromCashCommand => User has canceled the import.");
                    return;
                }

                // This stays at now when only the inventory import is chosen. In that case it is
                // never used, since only the cash import takes a start year.
                DateTime startYear = DateTime.Now;
                if (dialogViewModel.IsChecked(importCashItem.DisplayText))
                {
                    try
                    {
                        Log.Debug($"SelectMandantImportFromCashCommand => Checking if there is banking/booking data for the mandant '{SecurityUserCache.Current.CurrentMandantID}'. User: {SecurityUserCache.Current.UserName} (ID: {SecurityUserCache.Current.UserID}");
                        viewModel.ManagementViewModel.IsBusy = true;
                        Log.Debug($"SelectMandantImportFromCashCommand => Finished checking if there is banking/booking data for the mandant '{SecurityUserCache.Current.CurrentMandantID}'. Result: {bookingBankingDataResult.IsImportedBefore}. User: {SecurityUserCache.Current.UserName} (ID: {SecurityUserCache.Current.UserID}");

                        // The check result was fetched before the checklist dialog. This block
                        // only asks the user to confirm overwriting data that exists already.
                        if (bookingBankingDataResult.IsImportedBefore == true)
                        {
                            var importConfirmed = DialogService.Current.Confirm(string.Format(ManagementLocalization.ImportBankingBookingWithData, SecurityUserCache.Current.CurrentMandant?.Description), ManagementLocalization.ImportBankingBookingWithDataTitle, null, null, false);
                            if (importConfirmed == false)
                            {
                                Log.Debug($"SelectMandantImportFromCashCommand => User '{SecurityUserCache.Current.UserName}' (ID: {SecurityUserCache.Current.UserID}) has not confirmed that he wants to import the banking/booking data for mandant '{SecurityUserCache.Current.CurrentMandantID}' again. Stopping command.");
                                return;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure stops the whole run after logging, without showing an error.
                        // The finally block still clears IsBusy.
                        Log.Warn($"SelectMandantImportFromCashCommand => Error occured while checking inventory data. User '{SecurityUserCache.Current.UserName}' (ID: {SecurityUserCache.Current.UserID}), Message: {e.Message}, StackTrace: {e.StackTrace}");
                        return;
                    }
                    finally
                    {
                        viewModel.ManagementViewModel.IsBusy = false;
                    }

                    // GetMinYearAsync returns null when the file cannot be opened or the query
                    // fails, for example on an empty table. The dialog then starts at the current
                    // date.
                    startYear = await GetMinYearAsync(file) ?? DateTime.Now;

                    SelectImportYearViewModel selectYearViewModel = new SelectImportYearViewModel(startYear, null);
                    if (!DialogService.Current.SelectImportYearDialog(selectYearViewModel))
                    {
                        Log.Debug("SelectMandantImportFromCashCommand => User has canceled the import from the select year dialog.");
                        return;
                    }
                    // A year dialog confirmed with no selection falls back to the current year.
                    var year = selectYearViewModel.SelectedImportYear ?? DateTime.Now;
                    // Only the year is kept, so any day picked in that year becomes January 1 of
                    // the same year, the start date for the cash import.
                    startYear = new DateTime(year.Year, 1, 1);

                    // The confirmation text names the client number and gets the extra inventory
                    // text only when the inventory item is also checked.
                    if (!DialogService.Current.Confirm(string.Format(ManagementLocalization.ImportMandantFromCashConfirm, SecurityUserCache.Current.CurrentMandant.MandantNumber, dialogViewModel.IsChecked(importeInventarItem.DisplayText) ? ManagementLocalization.ImportMandantFromCashConfirmInventory : string.Empty), string.Format(ManagementLocalization.ImportMandantFromCash, SecurityUserCache.Current.CurrentMandant.MandantNumber), ManagementLocalization.Importer, ManagementLocalization.CancelLower, true))
                    {
                        Log.Debug("SelectMandantImportFromCashCommand => User has not confirmed dialog. Stopping command.");
                        return;
                    }
                }

                if (dialogViewModel.IsChecked(importeInventarItem.DisplayText))
                {
                    try
                    {
                        Log.Debug($"SelectMandantImportFromCashCommand => Checking if there is inventar data for the mandant '{SecurityUserCache.Current.CurrentMandantID}'. User: {SecurityUserCache.Current.UserName} (ID: {SecurityUserCache.Current.UserID}");
                        viewModel.ManagementViewModel.IsBusy = true;
                        // This logs the whole InventarDataResult object, not its IsImportedBefore
                        // flag. What appears depends on that type's ToString.
                        Log.Debug($"SelectMandantImportFromCashCommand => Finished checking if there is inventar data for the mandant '{SecurityUserCache.Current.CurrentMandantID}'. Result: {hasInventarDataResult}. User: {SecurityUserCache.Current.UserName} (ID: {SecurityUserCache.Current.UserID}");

                        if (hasInventarDataResult.IsImportedBefore == true)
                        {
                            var importConfirmed = DialogService.Current.Confirm(string.Format(ManagementLocalization.ImportEInventarWithData, SecurityUserCache.Current.CurrentMandant?.Description), ManagementLocalization.ImportEInventarWithDataTitle, null, null, false);
                            if (importConfirmed == false)
                            {
                                Log.Debug($"SelectMandantImportFromCashCommand => User '{SecurityUserCache.Current.UserName}' (ID: {SecurityUserCache.Current.UserID}) has not confirmed that he wants to import the eInventar data for mandant '{SecurityUserCache.Current.CurrentMandantID}' again. Stopping command.");
                                return;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warn($"SelectMandantImportFromCashCommand => Error occured while checking inventory data. User '{SecurityUserCache.Current.UserName}' (ID: {SecurityUserCache.Current.UserID}), Message: {e.Message}, StackTrace: {e.StackTrace}");
                        return;
                    }
                    finally
                    {
                        viewModel.ManagementViewModel.IsBusy = false;
                    }
                }

                // These are the three cases: cash only, cash then inventory, or inventory only. In
                // each one the WinBiz prompt runs once, after the last import.
                if (dialogViewModel.IsChecked(importCashItem.DisplayText))
                {
                    Log.Debug("SelectMandantImportFromCashCommand => Starting import cash command. File: " + file);
                    // When cash runs first, the inventory command is told to skip its client
                    // checks. CheckMandantNumberAsync has already validated the file against the
                    // current client.
                    importInventarCommand.SuppressMandantChecks = true;
                    if (dialogViewModel.IsChecked(importeInventarItem.DisplayText))
                    {
                        importCashCommand.CommandFinished -= ImportMandantFromCashCommandOnCommandFinished;
                        // Removing the handler before adding it keeps it from being attached twice
                        // to the same instance. Here, finishing the cash import starts the
                        // inventory import, and the WinBiz prompt is tied to the inventory command
                        // instead.
                        importCashCommand.CommandFinished += ImportMandantFromCashCommandOnCommandFinished;

                        importCashCommand.CommandFinished -= OnCommandFinishedStartImportWinBiz;
                        importInventarCommand.CommandFinished += OnCommandFinishedStartImportWinBiz;
                    }
                    else
                    {
                        importCashCommand.CommandFinished -= OnCommandFinishedStartImportWinBiz;
                        importCashCommand.CommandFinished += OnCommandFinishedStartImportWinBiz;
                    }
                    // The cash command receives the file path and the January 1 start date worked
                    // out above.
                    await importCashCommand.ExecuteAsync(new ImportCashCommandParameter { DatabasePath = file, StartYear = startYear });
                }
                // This branch covers inventory only; when cash was checked as well, the inventory
                // import starts from the cash command's finished event instead.
                if (dialogViewModel.IsChecked(importeInventarItem.DisplayText) && !dialogViewModel.IsChecked(importCashItem.DisplayText))
                {
                    importInventarCommand.CommandFinished -= OnCommandFinishedStartImportWinBiz;
                    importInventarCommand.CommandFinished += OnCommandFinishedStartImportWinBiz;

                    Log.Debug("SelectMandantImportFromCashCommand => Starting import inventory command. File: " + file);
                    // Unlike the cash command, the inventory command takes the bare file path as
                    // its parameter.
                    await importInventarCommand.ExecuteAsync(file);
                }
            }
            else
            {
                viewModel.ManagementViewModel.IsBusy = false;
            }
            }
            catch
            {
                viewModel.ManagementViewModel.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// It runs after the last chosen import finishes. A "yes" answer starts the WinBiz database
        /// selection for the same view model.
        /// </summary>
        private void OnCommandFinishedStartImportWinBiz(object sender, EventArgs e)
        {
            Log.Debug("OnCommandFinishedStartImportWinBiz => Ask WinBiz Import.");
            var doWinBiz = DialogService.Current.Confirm(ManagementLocalization.ImportCashMandantSuccessful, ManagementLocalization.ImportCashMandantSuccessfulTitle, CommonLocalization.Yes, CommonLocalization.No, false);
            if (doWinBiz == true)
            {
                new SelectWinBizDatabaseCommand(viewModel).Execute(null);
            }
        }

        /// <summary>
        /// It is async void because it serves as an event handler. Exceptions from the inventory
        /// import started here are not seen by ExecuteAsync or its outer catch.
        /// </summary>
        private async void ImportMandantFromCashCommandOnCommandFinished(object sender, EventArgs e)
        {
            Log.Debug("ImportMandantFromCashCommandOnCommandFinished => Starting import inventory command. File: " + file);
            await importInventarCommand.ExecuteAsync(file);
        }

        /// <summary>
        /// The Jet 4.0 OLE DB provider opens Access .mdb files. A null path becomes an empty data
        /// source, which makes Open fail rather than this method.
        /// </summary>
        private static string CreateConnectionString(string databasePath)
        {
            var builder = new OleDbConnectionStringBuilder();
            builder.Provider = "Microsoft.Jet.OLEDB.4.0";
            builder.DataSource = databasePath ?? string.Empty;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Reads the KHKMandant key/value table from the file. Returns true when the import must
        /// stop: the file is not converted, or its client number differs from the current client.
        /// In both cases the error has already been reported. Any exception is reported too, and
        /// then true is returned as well.
        /// </summary>
        private async Task<bool> CheckMandantNumberAsync(string file, ImportMandantFromCashCommand importCashCommand)
        {
            try
            {
                DataSet dataSet = new DataSet();
                dataSet.DataSetName = "ElnoVanCash";

                // Opening the connection and filling the table run on the thread pool so the UI
                // thread is not blocked. The connection is not closed in this method.
                OleDbConnection cashConnection = new OleDbConnection(CreateConnectionString(file));
                OleDbCommand command = new OleDbCommand("SELECT * FROM KHKMandant;", cashConnection);

                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(command);
                await Task.Run(() => cashConnection.Open());
                // If the connection is not open after Open returns, the checks are skipped and the
                // method returns false, so the import goes on.
                if (cashConnection.State == ConnectionState.Open)
                {
                    await Task.Run(() => dataAdapter.Fill(dataSet, "KHKMandant"));

                    var isMigrated = false;
                    var mandantNumber = 0;
                    var mandantShortname = string.Empty;
                    // The table is read as ID/value rows. Only IDs 0, 1 and 103 matter, and any
                    // other ID is ignored.
                    foreach (DataRow dr in dataSet.Tables["KHKMandant"].Rows)
                    {
                        // An ID that is not a boxed int, or a value at ID 0 that is not numeric,
                        // throws. The catch below reports it and returns true.
                        switch ((int)dr["ID"])
                        {
                            case 0: // Mandantnr
                                mandantNumber = Convert.ToInt32(dr["Wert"].ToString());
                                break;
                            case 1: // Mandantkurzbezeichnung
                                mandantShortname = dr["Wert"].ToString();
                                break;
                            case 103: // Datensafe Umgestellt
                                // The file counts as converted only when the value at ID 103
                                // contains a dot. If that row is missing, isMigrated stays false
                                // and the import stops with the not-converted error.
                                isMigrated = dr["Wert"].ToString().Contains(".");
                                break;
                        }
                    }
                    if (!isMigrated)
                    {
                        var errorResult = new ImportCashCommandResult { Success = false, Message = string.Format(ManagementLocalization.ImportMandantFromCashErrorNotMigrated, mandantNumber, mandantShortname) };
                        importCashCommand.HandleError(errorResult, false);
                        return true;
                    }
                    // If row 0 is missing, mandantNumber stays 0. Any current client with a
                    // nonzero number then fails this check.
                    if (SecurityUserCache.Current.CurrentMandant.MandantNumber != mandantNumber)
                    {
                        var errorResult = new ImportCashCommandResult { Success = false, Message = string.Format(ManagementLocalization.ImportMandantErrorDifferentMandantNr, SecurityUserCache.Current.CurrentMandant.MandantNumber, mandantNumber) };
                        importCashCommand.HandleError(errorResult, false);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                var errorResult = new ImportCashCommandResult { Success = false, Message = e.Message, StackTrace = e.StackTrace };
                importCashCommand.HandleError(errorResult, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the earliest Belegdatum in KHKSchnellerfassung, which the year dialog then uses as
        /// its proposed start. It returns null when the connection cannot be opened, is not open
        /// after Open, or the query fails.
        /// </summary>
        private async Task<DateTime?> GetMinYearAsync(string databasePath)
        {
            OleDbConnection cashConnection = new OleDbConnection(CreateConnectionString(databasePath));
            try
            {
                await Task.Run(() => cashConnection.Open());
                if (cashConnection.State == ConnectionState.Open)
                {
                    try
                    {
                        OleDbCommand command = new OleDbCommand("SELECT MIN(Belegdatum) FROM KHKSchnellerfassung", cashConnection);
                        // On an empty table, MIN returns DBNull, the DateTime cast throws, and the
                        // inner catch returns null.
                        var year = await Task.Run(() => (DateTime)command.ExecuteScalar());
                        return year;
                    }
                    catch (Exception e)
                    {
                        Log.Warn("GetMinYearAsync => Failed because table 'KHKSchnellerfassung' could not be read. Message: " + e.Message + ", StackTrace: " + e.StackTrace);
                        return null;
                    }
                    finally
                    {
                        // The finally block closes the connection on both the success and the
                        // failure path of the query. This happens once the connection has opened.
                        await Task.Run(() => cashConnection.Close());
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warn("GetMinYearAsync => Failed due to connection problems. Message: " + e.Message + ", StackTrace: " + e.StackTrace);
            }

            return null;
        }
    }
}

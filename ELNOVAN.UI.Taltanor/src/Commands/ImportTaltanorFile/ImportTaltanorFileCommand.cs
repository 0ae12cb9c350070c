/*
 * Imports the valid invoice files selected in the import view model, removes the successfully
 * imported ones from disk, and reports the outcome in an HTML alert. ExecuteAsync numbers the
 * valid files from 1 in ItemIndex and passes their contents, in that order, to the Taltanor
 * importer along with the current mandant's cost-unit and VAT settings. It then matches each
 * successful per-invoice result back to its file through that number. A zip entry is deleted from
 * its archive, and the archive itself once it holds no entries; a plain file is deleted outright.
 * The parent view model's busy flag is raised for the whole run and cleared before any dialog
 * appears.
 */
using ELNOVAN.CP.Taltanor;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Taltanor.Model;
using ELNOVAN.UI.Taltanor.ViewModels.ImportTaltanorFile;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Telerik.Windows.Zip;

namespace ELNOVAN.UI.Taltanor.Commands.ImportTaltanorFile
{
    /// <summary>
    /// Async command bound to an ImportTaltanorFileViewModel whose ImportFiles list is filled by
    /// SelectTaltanorFileCommand; this command reads the selected files from it and clears it after
    /// a successful import.
    /// </summary>
    public class ImportTaltanorFileCommand : BaseAsyncCommand
    {
        private ImportTaltanorFileViewModel viewModel;

        public ImportTaltanorFileCommand(ImportTaltanorFileViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Enabled only when the view model exists and its CanImportTaltanorFiles is true; a null
        /// view model disables the command instead of failing later in ExecuteAsync.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null && this.viewModel.CanImportTaltanorFiles;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            this.viewModel.TaltanorViewModel.IsBusy = true;
            // Starts as an empty result so that the catch block and the reporting code always have
            // an object to read, even if the importer is never reached. While its per-invoice list
            // is null, it leads to the generic failure dialog.
            var result = new TaltanorImportGlobalResult(null);
      
            try
            {

                // ItemIndex counts only valid files and starts at 1. With files A (valid), B
                // (invalid) and C (valid), A gets 1 and C gets 2, and fileContent holds A's
                // content and then C's.
                int index = 0;

                List<string> fileContent = new List<string>();
                foreach (ImportFakturaFileItem file in this.viewModel.SelectedImportFiles)
                {
                    if (file.IsValidFaktura)
                    {
                        index += 1;
                        file.ItemIndex = index;
                        fileContent.Add(file.FakturaContent);
                    }
                }
                var importer = new CP.Taltanor.Taltanor();

                // Both mandant settings are read from the user cache when the command runs and
                // handed to the importer together with that same cache.
                var showCostUnit = SecurityUserCache.Current.CurrentMandant.ShowCostUnit;
                var vatMethod = SecurityUserCache.Current.CurrentMandant.VatMethod;

                result = await importer.ImportTaltanorFilesAsync(SecurityUserCache.Current, fileContent, showCostUnit, vatMethod);
                // Files are removed only when the overall import succeeded and returned at least
                // one per-invoice result; on any other result, every file stays on disk and in the
                // list.
                if (result.Successful && result.TaltanorImportFakturaResults != null && result.TaltanorImportFakturaResults.Count > 0)
                {
                    // Dateien erfolgreich importiert. Bearbeitete Dateien werden aus der Liste entfernt
                    foreach (TaltanorImportFakturaResult taltanorImportFaktura in result.TaltanorImportFakturaResults)
                    {
                        // Only invoices the importer reports as successful have their files
                        // removed; the files of failed invoices stay on disk.
                        if (taltanorImportFaktura.Successful)
                        {
                            // FileIndex is shifted by one to meet ItemIndex, which counts from 1:
                            // a FileIndex of 0 finds the first valid file, and 1 finds the second.
                            index = taltanorImportFaktura.FileIndex;
                            index += 1;
                            
                            ImportFakturaFileItem file = null;
                            foreach (var importFile in this.viewModel.SelectedImportFiles)
                            {
                                if (importFile.ItemIndex == index)
                                {
                                    file = importFile;
                                    break;
                                }
                            }
                            // When no file carries the computed number, nothing is deleted for
                            // that result.
                            if (file != null)
                            {                                
                                var filePath = file.FakturaOriginPathFile;
                                if (file.IsZip)
                                {

                                    // Lösche Faktura aus ZipDatei

                                    if (File.Exists(filePath))
                                    {
                                        // The archive is opened in update mode so the entry can be
                                        // removed in place. The emptiness check runs while the
                                        // archive is still open, but the file is deleted only
                                        // after the stream is disposed, because the stream holds
                                        // the file open until then.
                                        var isZipEmpty = false;
                                        using (Stream stream = File.Open(filePath, FileMode.Open))
                                        {
                                            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Update))
                                            {
                                                var fileName = file.FakturaFile;
                                                // An entry that is already gone from the archive is
                                                // skipped without error, and the emptiness check
                                                // still runs.
                                                var entrie = archive.GetEntry(fileName);
                                                if (entrie != null)
                                                {
                                                    entrie.Delete();
                                                }
                                                isZipEmpty = archive.Entries.Count() == 0;

                                            }
                                        }
                                        if (isZipEmpty)
                                        {
                                            File.Delete(filePath);
                                        }
                                    }
                                }
                                else
                                {
                                    // Lösche Lansyfile
                                    if (File.Exists(filePath))
                                    {
                                        File.Delete(filePath);
                                    }
                                }                            
                            }
                           
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // A failure partway through keeps whatever result was already set, so files
                // deleted before the error stay deleted. A result still successful here means
                // the invoices were imported and only removing a file failed, so the list is
                // cleared as after a success and the invoices are not sent again.
                if (result.Successful && result.TaltanorImportFakturaResults != null)
                {
                    this.viewModel.ImportFiles.Clear();
                    this.viewModel.UpdateSelectedImportFiles();
                }
                result.Successful = false;
                result.ErrorMessage = ex.Message;
            }

            this.viewModel.TaltanorViewModel.IsBusy = false;
            // The dialog takes one of two shapes. Without per-invoice results, a generic failure
            // message carries the warning and error texts. With them, the user sees either the
            // list of imported invoices or each invoice with its errors.
            if (result != null)
            {
                if (result.TaltanorImportFakturaResults == null)
                {
                    // Example: an exception thrown by the importer leaves the per-invoice list
                    // null, so the alert shows the failed title in bold, the exception message as
                    // a paragraph, and then the failure info text.
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat("<p><b>{0}:</b></p>", TaltanorLocalization.ImportTaltanorFilesFailedTitle);
                    if (!string.IsNullOrWhiteSpace(result.WarningMessage))
                    {
                        builder.Append($"<p>{result.WarningMessage}</p>");
                    }
                    if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
                    {
                        builder.Append($"<p>{result.ErrorMessage}</p>");
                    }
                    builder.Append($"{TaltanorLocalization.ImportTaltanorFilesFailedInfo}");

                    var message = builder.ToString();
                    DialogService.Current.Alert(message, TaltanorLocalization.ImportTaltanorFilesFailedTitle, true);
                }
                else
                {
                    // Erfolgsmeldung bezüglich erfolgreich eingelesener Dateien
                    var builder = new StringBuilder();
                    if (!string.IsNullOrWhiteSpace(result.WarningMessage))
                    {
                        builder.Append($"<p>{result.WarningMessage}</p>");
                    }
                    if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
                    {
                        builder.Append($"<p>{result.ErrorMessage}</p>");
                    }

                    // On success, each invoice becomes a list item formatted from its number and
                    // date. After the alert, the file list is emptied and the selection is
                    // refreshed.
                    if (result.Successful && result.TaltanorImportFakturaResults.Count > 0)
                    {
                        builder.Append($"<p><b>{TaltanorLocalization.ImportTaltanorFilesSuccessfulTitle}:</b></p><ul>");
                        foreach (TaltanorImportFakturaResult taltanorImportFaktura in result.TaltanorImportFakturaResults)
                        {
							builder.Append("<li>" + $"{string.Format(TaltanorLocalization.ImportResultFakturaHeader, taltanorImportFaktura.FakturaNummer, taltanorImportFaktura.FakturaDatum)}</li>");
                        }
                        builder.Append("</ul>" + TaltanorLocalization.ImportTaltanorFilesSuccessfulInfo);

                        var message = builder.ToString();
                        DialogService.Current.Alert(message, TaltanorLocalization.ImportTaltanorFilesSuccessfulTitle, true);
                        
                        this.viewModel.ImportFiles.Clear();
                        this.viewModel.UpdateSelectedImportFiles();

                    }
                    else if (result.TaltanorImportFakturaResults.Count > 0)
                    {
                        builder.Append($"<p><b>{TaltanorLocalization.ImportTaltanorFilesFailedTitle}:</b></p><ul>");
                        foreach (TaltanorImportFakturaResult faktura in result.TaltanorImportFakturaResults)
                        {
                            builder.Append("<li>" + $"{string.Format(TaltanorLocalization.ImportResultFakturaHeader, faktura.FakturaNummer, faktura.FakturaDatum)}");
                            if (faktura.TaltanorImportErrors.Count > 0)
                            {
                                StringBuilder errBuilder = new StringBuilder();
                                faktura.TaltanorImportErrors.ForEach(m => errBuilder.AppendLine(m.ErrorMessage));
                                builder.Append($"<br />{errBuilder.ToString()}</li>");
                            }
                            else
                            {
                                builder.Append($"<br />{TaltanorLocalization.ImportTaltanorFakturaFileSuccessful}</li>");
                            }
                        }
                        builder.Append("</ul>" + TaltanorLocalization.ImportTaltanorFilesFailedInfo);

                        var message = builder.ToString();
                        DialogService.Current.Alert(message, TaltanorLocalization.ImportTaltanorFilesFailedTitle, true);
                    }
                }
            }
            
        }
    }

    public class ImportTaltanorFileCommandResult
    {
        public bool Successful
        {
            get;
            set;
        }
        public string ErrorMessage
        {
            get;
            set;
        }
    }

   
}

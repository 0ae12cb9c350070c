/*
 * Lets the user pick invoice files or zip archives and loads them into the import view model as
 * ImportFakturaFileItem entries. BeforeExecute shows the open-files dialog, stores the chosen
 * paths and their joined display text, and raises the busy flag only when a selection was
 * returned. ExecuteAsync reads every plain file and every zip entry, checks the first line for an
 * accepted header, and hands the items back as the work result. ExecuteAsyncCompleted clears the
 * busy flag and replaces the view model's ImportFiles with those items. Invalid files are still
 * listed, with empty content and IsValidFaktura false.
 */
using ELNOVAN.Common.Helper;
using ELNOVAN.CP.Taltanor;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Taltanor.Model;
using ELNOVAN.UI.Taltanor.ViewModels.ImportTaltanorFile;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using Telerik.Windows.Zip;
using DS = ELNOVAN.UI.Common.DialogService;

namespace ELNOVAN.UI.Taltanor.Commands.ImportTaltanorFile
{
    public class SelectTaltanorFileCommand : BaseBackgroundWorkerCommand
    {
        private ImportTaltanorFileViewModel viewModel;

        public SelectTaltanorFileCommand(ImportTaltanorFileViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Only a null selection counts as nothing selected; an empty list returned by the dialog
        /// still counts as a selection.
        /// </summary>
        public bool HasFilesSelected
        {
            get
            {
                return this.viewModel.SelectedFiles != null;
            }
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);

            var selectedFiles = DS.DialogService.Current.OpenFilesDialog(TaltanorLocalization.SelectTaltanorFileTitle, TaltanorLocalization.SelectTaltanorFileName, TaltanorLocalization.SelectTaltanorFileDefaultExtension, TaltanorLocalization.SelectTaltanorFileFilter, Convert.ToInt32(TaltanorLocalization.SelectTaltanorFileFilterIndex));
            this.viewModel.SelectedFiles = selectedFiles;
            StringBuilder sb = new StringBuilder();
            if (selectedFiles != null)
            {
                this.viewModel.SelectedFiles.ForEach(f => sb.Append(f + "; "));
                // Each path is followed by "; " and the last two characters are then cut off, so
                // paths a and b give "a; b".
                this.viewModel.Path = sb.Length > 2 ? sb.Remove(sb.Length - 2, 2).ToString() : sb.ToString();
            }
            else
            {
                this.viewModel.Path = string.Empty;
            }

            // Busy is raised only for a real selection, while ExecuteAsyncCompleted clears it in
            // either case.
            if (this.HasFilesSelected)
            {
                this.viewModel.TaltanorViewModel.IsBusy = true;
            }
        
        }


        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null;
        }

        

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            var items = new List<ImportFakturaFileItem>();

            // With no selection the result is an empty list, which ExecuteAsyncCompleted does not
            // apply, because HasFilesSelected is false there too.
            if (this.HasFilesSelected)
            {
                foreach (var path in this.viewModel.SelectedFiles)
                {
                    // The extension test is case-sensitive, so a path ending in ".ZIP" is read as
                    // a plain file.
                    if (path.EndsWith(".zip"))
                    {
                        using (Stream s = File.Open(path, FileMode.Open))
                        {
                            using (ZipArchive archive = new ZipArchive(s))
                            {
                                // Every entry in the archive becomes one item, keyed by its full
                                // name inside the archive and flagged as zip, so
                                // ImportTaltanorFileCommand later removes only that entry.
                                foreach (ZipArchiveEntry entry in archive.Entries)
                                {
                                    bool valid = false;
                                    string fileContent = string.Empty;
                                    // Read whole, like a plain file, so a valid entry keeps its
                                    // header line.
                                    using (var sr = new StreamReader(entry.Open(), Encoding.Default))
                                    {
                                        fileContent = sr.ReadToEnd();
                                    }
                                    // The text decoded with the system default encoding is
                                    // re-encoded as UTF-8 only to run the header check; the stored
                                    // content remains the decoded string.
                                    using (var sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(fileContent))))
                                    {
                                        valid = IsValidFaktura(sr);
                                        if (!valid)
                                        {
                                            fileContent = string.Empty;
                                        }
                                    }
                                    items.Add(new ImportFakturaFileItem(entry.FullName, path, true, fileContent, valid));
                                }
                            }
                        }
                    }
                    else
                    {
                        var valid = false;
                        var fileContent = File.ReadAllText(path, Encoding.Default);
                        using (Stream s = new MemoryStream(Encoding.UTF8.GetBytes(fileContent)))
                        {
                            using (var sr = new StreamReader(s))
                            {
                                valid = IsValidFaktura(sr);
                                if (!valid)
                                {
                                    // A valid file keeps its full content, header line
                                    // included.
                                    fileContent = string.Empty;
                                }
                            }
                            items.Add(new ImportFakturaFileItem(Path.GetFileName(path), path, false, fileContent, valid));
                        }
                    }
                }
            }
            eventArgs.Result = items;
        }

        /// <summary>
        /// Reads only the first line and parses it as a CSV row, and the data is valid when the
        /// first column is exactly "[WIN3000]" or "[BISON]". An empty stream, an empty first line
        /// or a row without columns gives false, and the comparison is case-sensitive.
        /// </summary>
        private bool IsValidFaktura(StreamReader sr)
        {
            bool valid = false;
            if (!sr.EndOfStream)
            {
                var lineFirst = sr.ReadLine();
                if (lineFirst.Length > 0)
                {
                    using (var reader = new CsvFileReader(new MemoryStream(Encoding.UTF8.GetBytes(lineFirst))))
                    {
                        var columns = new List<string>();
                        if (reader.ReadRow(columns))
                        {
                            if (columns.Count > 0)
                            {
                                if (columns[0] == "[WIN3000]" || columns[0] == "[BISON]")
                                {
                                    valid = true;
                                }
                            }
                        }
                    }
                }
            }
            return valid;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            this.viewModel.TaltanorViewModel.IsBusy = false;

            if (this.HasFilesSelected)
            {
                // A worker error or a result of another type leaves the current ImportFiles
                // untouched. Otherwise the list is replaced rather than appended to, and the
                // selection is refreshed.
                var items = e.Error == null ? e.Result as List<ImportFakturaFileItem> : null;
                if (items != null)
                {
                    this.viewModel.ImportFiles.Clear();
                    items.ForEach(this.viewModel.ImportFiles.Add);
                    this.viewModel.UpdateSelectedImportFiles();
                }
            }
        }
    }
}

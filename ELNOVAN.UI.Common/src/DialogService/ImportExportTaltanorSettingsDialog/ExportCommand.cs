/*
 * Runs an export in four steps: the Taltanor import/export dialog offers the parts whose lists
 * were handed in, a save dialog asks for the file, TaltanorSettingsFile.Write turns the checked
 * lists into text, and that text is written on a worker thread. Cancelling either dialog ends the
 * command without a message. A finished or failed write is reported in an alert, and the screen's
 * IsBusy flag is raised only around the write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.Localization;

namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    /// <summary>
    /// Exports the rebooking scheme and/or the VAT code mapping shown on a Taltanor screen to a
    /// settings file. The dialog offers the parts the screen hands in; the file takes the checked
    /// ones.
    /// </summary>
    public class ExportCommand : BaseAsyncCommand
    {
        private readonly IBusyContentViewModelBase viewModel;
        private readonly IEnumerable<UmkontierungsschemaEntry> umkontierungsschemaEntries;
        private readonly IEnumerable<MwstCodeZuordnung> mwstCodeZuordnungList;

        public ExportCommand(IBusyContentViewModelBase viewModel, IEnumerable<UmkontierungsschemaEntry> umkontierungsschemaEntries, IEnumerable<MwstCodeZuordnung> mwstCodeZuordnungList = null)
        {
            this.viewModel = viewModel;
            this.umkontierungsschemaEntries = umkontierungsschemaEntries;
            this.mwstCodeZuordnungList = mwstCodeZuordnungList;
        }

        public override bool CanExecute(object parameter)
        {
            // Needs the screen and at least one list, because with both lists null the dialog
            // would have nothing to offer.
            return viewModel != null && (umkontierungsschemaEntries != null || mwstCodeZuordnungList != null);
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // A part is offered only when its list is not null, so a part checked below always has
            // a list to call ToList on.
            var dialogViewModel = new ImportExportDialogViewModel(ImportExportDialogPurpose.Export, umkontierungsschemaEntries != null, mwstCodeZuordnungList != null);
            if (!DialogService.Current.ShowImportExportTaltanorSettingsDialog(dialogViewModel))
            {
                return;
            }

            string fileName = DialogService.Current.SaveFileDialog(CommonLocalization.TaltanorSettingsFileDialogTitle, CommonLocalization.TaltanorSettingsFileName,
                CommonLocalization.TaltanorSettingsFileExtension, CommonLocalization.TaltanorSettingsFileFilter, 1);
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            try
            {
                viewModel.IsBusy = true;
                // An unchecked part is passed as null, and Write leaves its line empty; for
                // example, exporting only the VAT mapping gives an empty first line.
                string text = TaltanorSettingsFile.Write(
                    dialogViewModel.IsUmkontierungsschemaChecked ? umkontierungsschemaEntries.ToList() : null,
                    dialogViewModel.IsMwstCodeZuordnungChecked ? mwstCodeZuordnungList.ToList() : null);
                await Task.Run(() => File.WriteAllText(fileName, text));
                // Cleared before the alert, so the busy state ends together with the write.
                viewModel.IsBusy = false;
                DialogService.Current.Alert(string.Format(CommonLocalization.ExportSuccessfullyFinished, fileName), CommonLocalization.ExportSuccessfullyFinishedTitle);
            }
            catch (Exception ex)
            {
                viewModel.IsBusy = false;
                DialogService.Current.Alert(string.Format(CommonLocalization.ExportEndedWithErrors, fileName, ex.Message), CommonLocalization.ExportEndedWithErrorsTitle);
            }
        }
    }
}

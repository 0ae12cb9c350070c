/*
 * Runs an import: the text comes from the defaults string or from a file the user picks, and
 * TaltanorSettingsFile splits it into the rebooking scheme and the VAT code mapping. The dialog
 * offers what can be taken, and each checked part goes to the Taltanor service on a worker thread.
 * After both parts are sent, the load commands refresh the screen and a single alert reports the
 * combined outcome. Any exception from parsing onward ends in a failure alert that carries its
 * message.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.Localization;

namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    /// <summary>
    /// Imports the rebooking scheme and/or the VAT code mapping from a settings file, or from the
    /// given defaults text (restore defaults). With an office the parts go to that office;
    /// otherwise they are saved for the current client and the screen reloads them through its load
    /// command. A part is offered only where it has a target and the source holds it; an empty rebooking scheme
    /// (as the bundled defaults are) counts as none.
    /// </summary>
    public class ImportCommand : BaseAsyncCommand
    {
        private readonly IBusyContentViewModelBase viewModel;
        private readonly Guid? officeId;
        private readonly ICommand loadUmkontierungsschemaCommand;
        private readonly ICommand loadEinstellungenCommand;
        /// <summary>
        /// When not null, the command restores defaults: there is no file dialog, and the dialog
        /// opens with the RestoreDefaults purpose.
        /// </summary>
        private readonly string defaults;

        public ImportCommand(IBusyContentViewModelBase viewModel, Guid? officeId = null, ICommand loadUmkontierungsschemaCommand = null, ICommand loadEinstellungenCommand = null, string defaults = null)
        {
            this.viewModel = viewModel;
            this.officeId = officeId;
            this.loadUmkontierungsschemaCommand = loadUmkontierungsschemaCommand;
            this.loadEinstellungenCommand = loadEinstellungenCommand;
            this.defaults = defaults;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            string text = defaults;
            if (text == null)
            {
                string fileName = DialogService.Current.OpenFileDialog(CommonLocalization.TaltanorSettingsFileDialogTitle, CommonLocalization.TaltanorSettingsFileName,
                    CommonLocalization.TaltanorSettingsFileExtension, CommonLocalization.TaltanorSettingsFileFilter, 1);
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }

                text = File.ReadAllText(fileName);
            }

            try
            {
                // Each reader returns null for an empty or missing line; for example, a defaults
                // text holding only the first line gives a null mapping.
                var umkontierungsschema = TaltanorSettingsFile.ReadUmkontierungsschema(text);
                var mwstCodeZuordnung = TaltanorSettingsFile.ReadMwstCodeZuordnung(text);

                // With ?., a null scheme makes the comparison false, and an empty scheme has a
                // count of 0, so neither is offered; the mapping only needs to be non-null. Each
                // part also needs a target: the office, or a load command for the current client.
                var dialogViewModel = new ImportExportDialogViewModel(
                    defaults != null ? ImportExportDialogPurpose.RestoreDefaults : ImportExportDialogPurpose.Import,
                    umkontierungsschema?.Count > 0 && (officeId != null || loadUmkontierungsschemaCommand != null),
                    mwstCodeZuordnung != null && (officeId != null || loadEinstellungenCommand != null));
                if (!DialogService.Current.ShowImportExportTaltanorSettingsDialog(dialogViewModel))
                {
                    return;
                }

                viewModel.IsBusy = true;
                var taltanor = new ELNOVAN.CP.Taltanor.Taltanor();
                // Read once on this thread and captured by both worker lambdas.
                var securityUser = SecurityUserCache.Current;
                // Starts true and is and-ed with the outcome of each checked part, so one failed
                // part turns the whole import into a failure alert.
                bool successful = true;

                if (dialogViewModel.IsUmkontierungsschemaChecked)
                {
                    // officeId picks the service method, and its bool result is the outcome of
                    // this part.
                    successful &= await Task.Run(() => officeId != null
                        ? taltanor.ImportUmkontierungsschema(securityUser, officeId.Value, umkontierungsschema)
                        : taltanor.SaveUmkontierungsschemaEntries(securityUser, umkontierungsschema));
                }

                if (dialogViewModel.IsMwstCodeZuordnungChecked)
                {
                    var result = await Task.Run(() => officeId != null
                        ? taltanor.ImportMwstCodeZuordnungList(securityUser, officeId.Value, mwstCodeZuordnung)
                        : taltanor.SaveMwstCodeZuordnungList(securityUser, mwstCodeZuordnung));
                    // A null result counts as a failure, the same as an unsuccessful one.
                    successful &= result != null && result.IsSuccess;
                }

                // Cleared before the reload commands run and before the alert is shown.
                viewModel.IsBusy = false;

                // Reloads only a part that was checked, and only when the command exists and its
                // CanExecute allows it; this runs even if saving that part failed.
                if (dialogViewModel.IsUmkontierungsschemaChecked && loadUmkontierungsschemaCommand?.CanExecute(null) == true)
                {
                    loadUmkontierungsschemaCommand.Execute(null);
                }

                if (dialogViewModel.IsMwstCodeZuordnungChecked && loadEinstellungenCommand?.CanExecute(null) == true)
                {
                    loadEinstellungenCommand.Execute(null);
                }

                if (successful)
                {
                    DialogService.Current.Alert(CommonLocalization.ImportSuccessfulDescription, CommonLocalization.ImportSuccessfulTitle);
                }
                else
                {
                    // The description's placeholder is filled with an empty string because there
                    // is no exception message to show here.
                    DialogService.Current.Alert(string.Format(CommonLocalization.ImportNotSuccessfulDescription, string.Empty), CommonLocalization.ImportNotSuccessfulTitle);
                }
            }
            catch (Exception ex)
            {
                viewModel.IsBusy = false;
                DialogService.Current.Alert(string.Format(CommonLocalization.ImportNotSuccessfulDescription, ex.Message), CommonLocalization.ImportNotSuccessfulTitle);
            }
        }
    }
}

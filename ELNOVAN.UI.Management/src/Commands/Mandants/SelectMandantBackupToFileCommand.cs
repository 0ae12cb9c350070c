/*
 * Lets the user pick a backup file for the current mandant and starts BackupMandantCommand with
 * it. ExecuteAsync reads the MandantBackupPath setting as the starting directory, stamps
 * viewModel.ExportTimestamp with the current time, and formats a suggested file name from the
 * mandant number and that stamp. It then shows a save dialog. A chosen name sets the busy
 * indicator and runs the backup; an empty result ends the command without action.
 */
namespace ELNOVAN.UI.Management.Commands.Mandants
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using ELNOVAN.CP.Management;
    using ELNOVAN.Common.Localization;
    using ELNOVAN.Common.Management;
    using ELNOVAN.UI.Common;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Management.Localization;
    using ELNOVAN.UI.Management.ViewModels.Mandants;

    /// <summary>
    /// Klass SelectMandantBackupToFileCommand
    /// </summary>
    public class SelectMandantBackupToFileCommand : BaseAsyncCommand
    {
        private MandantOverviewListViewModelBase viewModel;

        /// <summary>
        /// Initializes a new instance of the SelectMandantBackupToFileCommand class.
        /// </summary>
        public SelectMandantBackupToFileCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Determines whether the command can execute.
        /// </summary>
        /// <param name="parameter">command paremeter</param>
        /// <returns>true if can execute</returns>
        public override bool CanExecute(object parameter)
        {
            // Only a view model is required; the parameter is not used.
            return this.viewModel != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            Management management = new Management();
            string title = string.Format(ManagementLocalization.BackupMandantToFile, SecurityUserCache.Current.CurrentMandant.MandantNumber);

           // get directory
            MandantSetting mandantSetting = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.MandantBackupPath);
            // If no path is stored, or the stored path is empty, the directory is empty and
            // Path.Combine returns just the file name.
            string defaultDirectory = (mandantSetting != null && !string.IsNullOrEmpty(mandantSetting.StringValue)) ? mandantSetting.StringValue : string.Empty;

            // get mandant filename
            this.viewModel.ExportTimestamp = DateTime.Now;
            // The same stamp fills two format placeholders, so both parts of the suggested name
            // come from one moment.
            string mandantFilename = string.Format(ManagementLocalization.BackupMandantFileNameSchema, SecurityUserCache.Current.CurrentMandant.MandantNumber.ToString(), this.viewModel.ExportTimestamp, this.viewModel.ExportTimestamp);
            string selectedPath = Path.Combine(defaultDirectory, mandantFilename);
            // The filter index comes from a localized string and is parsed with Convert.ToInt32,
            // which throws if the string is not a number.
            string fileName = DialogService.Current.SaveFileDialog(title, selectedPath, ManagementLocalization.BackupMandantDefaultExt, ManagementLocalization.BackupMandantPathFilter, Convert.ToInt32(ManagementLocalization.BackupMandantPathFilterIndex));
            if (!string.IsNullOrEmpty(fileName))
            {
                // The busy indicator is set before the backup starts, and the chosen path becomes
                // the backup command's parameter.
                this.viewModel.ManagementViewModel.IsBusy = true;
                ((BaseCommand)new BackupMandantCommand(this.viewModel)).Execute(fileName);
            }
        }
    }
}

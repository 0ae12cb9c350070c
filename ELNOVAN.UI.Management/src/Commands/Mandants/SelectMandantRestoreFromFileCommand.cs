/*
 * Lets the user pick a backup file and starts RestoreMandantCommand with it for the current
 * mandant. ExecuteAsync reads the same MandantBackupPath setting that the backup uses as the
 * starting directory. It suggests a name from the mandant number and the backup default extension,
 * then shows an open-file dialog. A chosen file is passed to RestoreMandantCommand; an empty
 * result ends the command without action.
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
    /// Klass SelectMandantRestoreFromFileCommand
    /// </summary>
    public class SelectMandantRestoreFromFileCommand : BaseAsyncCommand
    {
        private MandantOverviewListViewModelBase viewModel;

        /// <summary>
        /// Initializes a new instance of the SelectMandantRestoreFromFileCommand class.
        /// </summary>
        public SelectMandantRestoreFromFileCommand(MandantOverviewListViewModelBase viewModel)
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
            string title = string.Format(ManagementLocalization.RestoreMandantFromFile, SecurityUserCache.Current.CurrentMandant.MandantNumber);

            // get directory
            MandantSetting mandantSetting = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.MandantBackupPath);
            // The default rule matches the backup: a missing or empty setting gives an empty
            // directory, so only the file name is suggested.
            string defaultDirectory = (mandantSetting != null && !string.IsNullOrEmpty(mandantSetting.StringValue)) ? mandantSetting.StringValue : string.Empty;

            // get mandant filename
            this.viewModel.ExportTimestamp = DateTime.Now;
            // Unlike the backup name, this one is built only from the mandant number and the
            // default extension.
            string mandantFilename = string.Format(ManagementLocalization.RestoreMandantFileNameSchema, SecurityUserCache.Current.CurrentMandant.MandantNumber.ToString(), ManagementLocalization.BackupMandantDefaultExt);
            string selectedPath = Path.Combine(defaultDirectory, mandantFilename);
            // The filter index is parsed from a localized string with Convert.ToInt32, which
            // throws if the string is not a number.
            string fileName = DialogService.Current.OpenFileDialog(title, selectedPath, ManagementLocalization.BackupMandantDefaultExt, ManagementLocalization.BackupMandantPathFilter, Convert.ToInt32(ManagementLocalization.BackupMandantPathFilterIndex));
            if (!string.IsNullOrEmpty(fileName))
            {
                // Unlike the backup, no busy indicator is set here before the restore command
                // runs.
                new RestoreMandantCommand(this.viewModel).Execute(fileName);
            }
        }
    }
}

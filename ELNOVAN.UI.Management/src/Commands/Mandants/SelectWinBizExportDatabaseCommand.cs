/*
 * Asks for an export file name and a date range, then starts ExportWinBizDatabaseCommand for the
 * current mandant. ExecuteAsync reads WinBiz9ExportPath as the starting directory, stamps
 * viewModel.ExportTimestamp, and suggests a name from the mandant number and that stamp. It then
 * shows a save dialog. Cancelling either the file dialog or the date dialog ends the command
 * without exporting.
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
    /// Klass SelectWinBizExportDatabaseCommand
    /// </summary>
    public class SelectWinBizExportDatabaseCommand : BaseAsyncCommand
    {
        private MandantOverviewListViewModelBase viewModel;

        /// <summary>
        /// Initializes a new instance of the SelectWinBizExportDatabaseCommand class.
        /// </summary>
        public SelectWinBizExportDatabaseCommand(MandantOverviewListViewModelBase viewModel)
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
            string title = string.Format(ManagementLocalization.ExportForWinBiz9, SecurityUserCache.Current.CurrentMandant.MandantNumber, SecurityUserCache.Current.CurrentYear);

            MandantSetting mandantSetting = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.WinBiz9ExportPath);
            // A missing or empty setting leaves an empty directory, so only the file name is
            // suggested.
            string defaultDirectory = (mandantSetting != null && !string.IsNullOrEmpty(mandantSetting.StringValue)) ? mandantSetting.StringValue : string.Empty;

            // get mandant filename
            this.viewModel.ExportTimestamp = DateTime.Now;
            // The same stamp fills two format placeholders, so both parts of the suggested name
            // come from one moment.
            string mandantFilename = string.Format(ManagementLocalization.WinBiz9ExportFileNameSchema, SecurityUserCache.Current.CurrentMandant.MandantNumber.ToString(), this.viewModel.ExportTimestamp, this.viewModel.ExportTimestamp);
            string selectedPath = Path.Combine(defaultDirectory, mandantFilename);
            // The filter index is parsed from a localized string with Convert.ToInt32, which
            // throws if the string is not a number.
            string fileName = DialogService.Current.SaveFileDialog(title, selectedPath, ManagementLocalization.WinBiz9ExportDefaultExt, ManagementLocalization.WinBiz9ExportPathFilter, Convert.ToInt32(ManagementLocalization.WinBiz9ExportPathFilterIndex));
            if (!string.IsNullOrEmpty(fileName))
            {
                // A second dialog asks for the date range after a file name is chosen.
                var result = DialogService.Current.ShowExportSerieSelectDates();
                // The export command receives the file name and the confirmed start and end dates
                // in its constructor, so Execute gets null as its parameter.
                if (result.Confirmed)
                {
                    ((BaseCommand)new ExportWinBizDatabaseCommand(this.viewModel, fileName, true, false, null, result.StartDate, result.EndDate)).Execute(null);
                }
            }
        }
    }
}

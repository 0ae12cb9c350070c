/*
 * Checks that the current mandant may take an import, lets the user choose the directory holding
 * the tables, and starts ImportWinBizDatabaseCommand with that directory. A deleted mandant gets
 * an error and the command stops. A mandant without accounts needs the user's confirmation first.
 * The starting directory is the saved WinBiz9ImportPath setting, which ImportWinBizDatabaseCommand
 * writes after a successful import, or C:\ when none is stored.
 */
namespace ELNOVAN.UI.Management.Commands.Mandants
{
    using System;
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
    /// Klass SelectWinBizDatabaseCommand
    /// </summary>
    public class SelectWinBizDatabaseCommand : BaseAsyncCommand
    {
        private MandantOverviewListViewModelBase viewModel;

        /// <summary>
        /// Initializes a new instance of the SelectWinBizDatabaseCommand class.
        /// </summary>
        public SelectWinBizDatabaseCommand(MandantOverviewListViewModelBase viewModel)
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
            // Deleted mandants are refused before any setting is read or any dialog is shown.
            if (SecurityUserCache.Current.CurrentMandant.IsDeleted)
            {
                DialogService.Current.Alert(string.Format(ManagementLocalization.ImportMandantErrorMandantIsDeleted, SecurityUserCache.Current.CurrentMandant.MandantNumber), ManagementLocalization.Error, false);
                return;
            }

            // An AccountCount of 0 requires confirmation, and declining ends the command; any
            // other count skips the question.
            if (SecurityUserCache.Current.AccountCount == 0 && !DialogService.Current.Confirm(ManagementLocalization.ImportMandantFromWinBizNewMandant, ManagementLocalization.ImportMandantFromWinBizNewMandantTitle))
            {
                return;
            }

            Management management = new Management();
            MandantSetting mandantSetting = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.WinBiz9ImportPath);
            int mandantNumber = SecurityUserCache.Current.CurrentMandant.MandantNumber;
            string title = string.Format(ManagementLocalization.SelectMandantVersion9Directory, mandantNumber, SecurityUserCache.Current.CurrentYear);
            // The fallback literal is escaped, so the dialog opens at C:\ when no path is stored
            // or the stored path is empty.
            string defaultDirectory = (mandantSetting != null && !string.IsNullOrEmpty(mandantSetting.StringValue)) ? mandantSetting.StringValue : "C:\\";

            // show directory dialog
            bool createDirectory = false;
            // The dialog starts at defaultDirectory; a null or empty result means nothing was
            // chosen.
            string importDirectory = DialogService.Current.SelectDirectory(title, defaultDirectory, createDirectory);
            if (!string.IsNullOrEmpty(importDirectory))
            {
                // The import command checks the directory string again in its own CanExecute, then
                // runs the order dialog and the import.
                new ImportWinBizDatabaseCommand(this.viewModel).Execute(importDirectory);
            }
        }
    }
}

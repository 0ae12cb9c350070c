/*
 * Asks for a target file and starts an export of the current client's data for WinBiz 9. The
 * proposed folder comes from a stored client setting, and the proposed file name is built from the
 * client number and a timestamp stored on the view model. A cancelled or empty choice ends the
 * command without exporting; otherwise ExportWinBizDatabaseCommand is run with the chosen path.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class SelectWinBizExportInventarDatabaseCommand : BaseAsyncCommand
    {
        private MandantOverviewListViewModelBase viewModel;

        public SelectWinBizExportInventarDatabaseCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();

            string title = string.Format(ManagementLocalization.ExportForWinBiz9, SecurityUserCache.Current.CurrentMandant.MandantNumber, SecurityUserCache.Current.CurrentYear);

            var setting = await management.GetMandantSettingAsync(SecurityUserCache.Current, ELNOVAN.Common.Localization.MandantSettingStrings.WinBiz9ExportPath);
            string path = setting != null && !string.IsNullOrEmpty(setting.StringValue) ? setting.StringValue : "";
            // The timestamp is stored on the shared view model before the file name is built. The
            // same value feeds both timestamp placeholders of the name schema and stays available
            // afterwards.
            viewModel.ExportTimestamp = DateTime.Now;

            string fileNameSchema = string.Format(ManagementLocalization.WinBiz9ExportFileNameSchema, SecurityUserCache.Current.CurrentMandant.MandantNumber.ToString(), viewModel.ExportTimestamp, viewModel.ExportTimestamp);
            string fileName = System.IO.Path.Combine(path, fileNameSchema);

            // The filter index comes from a localized string, so Convert.ToInt32 throws a
            // FormatException if that text is not numeric.
            string file = DialogService.Current.SaveFileDialog(title, fileName, ManagementLocalization.WinBiz9ExportDefaultExt, ManagementLocalization.WinBiz9ExportPathFilter, Convert.ToInt32(ManagementLocalization.WinBiz9ExportPathFilterIndex));
            if (!string.IsNullOrEmpty(file))
            {
                // The export is started through the synchronous Execute, so this method returns
                // without awaiting it.
                new ExportWinBizDatabaseCommand(viewModel, file, false, true, null, null, null).Execute(null);
            } 
        }
    }
}

/*
 * Lets the user repeat an earlier WinBiz 9 journal export. It fetches the past export runs, lets
 * the user pick one in a selection dialog, proposes a file name in the last used export folder,
 * and passes the chosen run to ExportWinBizDatabaseCommand. The run's timestamp is written to
 * viewModel.ExportTimestamp and also passed as exportDate, which marks the export as a repeat, and
 * the run's FromDate and ToDate become the export period. Cancelling either dialog ends the
 * command without exporting.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System.IO;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
  using ELNOVAN.CP.Management;
  using ELNOVAN.UI.Common.Cache;
  using ELNOVAN.UI.Common.DialogService;
  using ELNOVAN.UI.Management.Localization;
  using ELNOVAN.Common;
  using ELNOVAN.Common.Management;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;

  public class SelectWinBizExportRepeatDatabaseCommand : BaseAsyncCommand
  {
    MandantOverviewListViewModelBase viewModel;

    public SelectWinBizExportRepeatDatabaseCommand(MandantOverviewListViewModelBase viewModel)
    {
      this.viewModel = viewModel;
    }

    public override bool CanExecute(object parameter)
    {
      return viewModel != null;
    }

    public override async System.Threading.Tasks.Task ExecuteAsync(object parameter)
    {
      var mgt = new Management();
      List<ExportBuchungRun> exportBuchungRuns = await mgt.GetBuchungsExportDatesAsync(SecurityUserCache.Current) ;
      // With no runs, the message shows the current accounting period because there is no run
      // whose dates could be shown.
      if (exportBuchungRuns == null || exportBuchungRuns.Count == 0)
      {
        DialogService.Current.Alert(String.Format(ManagementLocalization.NothingToExport, SecurityUserCache.Current.CurrentAccountingDateBegin, SecurityUserCache.Current.CurrentAccountingDateEnd), ManagementLocalization.ExportToWinBizRepeat, false);
        return;
      }

      ObservableCollection<ExportBuchungRun> items = new ObservableCollection<ExportBuchungRun>();
      exportBuchungRuns.ForEach(b => items.Add(b));
      SelectExportRunViewModel selectExportRunViewModel = new SelectExportRunViewModel(items, ManagementLocalization.ExportRepeatSelectDateTitle);
      // A null return means the dialog was closed without choosing a run.
      ExportBuchungRun selectedExportBuchungRun = DialogService.Current.ShowSelectEntityDialog(selectExportRunViewModel);

      if (selectedExportBuchungRun == null)
      {
        return;
      }

      DateTime exportDate = selectedExportBuchungRun.ExportBuchungDate;
      string title = String.Format(ManagementLocalization.ExportForWinBiz9, SecurityUserCache.Current.CurrentMandant.MandantNumber, SecurityUserCache.Current.CurrentYear);

      var pfadEinstellung = await mgt.GetMandantSettingAsync(SecurityUserCache.Current, ELNOVAN.Common.Localization.MandantSettingStrings.WinBiz9ExportPath);
      // A missing or empty setting gives an empty folder, and Path.Combine then returns just the
      // file name.
      string winbizPfad = pfadEinstellung != null && !String.IsNullOrEmpty(pfadEinstellung.StringValue) ? pfadEinstellung.StringValue : "";

      viewModel.ExportTimestamp = exportDate;
      // The mandant number and the export timestamp fill the localized file-name schema, with the
      // timestamp supplied for two placeholders.
      string fileName = String.Format(ManagementLocalization.WinBiz9ExportFileNameSchema, SecurityUserCache.Current.CurrentMandant.MandantNumber.ToString(), exportDate, exportDate);
      string startPath = Path.Combine(winbizPfad, fileName);

      // The filter index is stored as localized text and converted to an int here.
      string fileNameExport = DialogService.Current.SaveFileDialog(title, startPath, ManagementLocalization.WinBiz9ExportDefaultExt, ManagementLocalization.WinBiz9ExportPathFilter, Convert.ToInt32(ManagementLocalization.WinBiz9ExportPathFilterIndex));

      if (!String.IsNullOrEmpty(fileNameExport))
      {
        // Journal export on and inventory off; the exported period comes from the chosen run
        // rather than the current accounting dates.
        new ExportWinBizDatabaseCommand(viewModel, fileNameExport, true, false, exportDate, selectedExportBuchungRun.FromDate, selectedExportBuchungRun.ToDate).Execute(null);
      } 
    }
  }
}

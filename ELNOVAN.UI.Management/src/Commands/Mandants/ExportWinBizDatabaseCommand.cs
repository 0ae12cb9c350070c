/*
 * Runs a WinBiz 9 export for the current mandant and writes it to the chosen file. The management
 * service builds a compressed export off the UI thread, the text is decompressed, written in
 * Windows-1252, and the target folder is stored as a mandant setting. Journal exports then look up
 * the matching export run and switch the main view to its report, while inventory exports only
 * show a success alert. All export options are fixed in the constructor, so each export needs a
 * new instance. IsBusy is raised on entry and cleared on every return path, either directly or
 * through DisplayMessage.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
  public class ExportWinBizDatabaseCommand : BaseAsyncCommand
  {
    MandantOverviewListViewModelBase viewModel;
    string exportFile;
    bool exportJournal;
    bool exportInventar;
    /// <summary>
    /// When set, the export counts as a repeat of an earlier run, and this timestamp replaces
    /// viewModel.ExportTimestamp as the export date.
    /// </summary>
    DateTime? exportDate;
    /// <summary>
    /// Optional period bounds, passed to the service and also inserted into the nothing-to-export
    /// message.
    /// </summary>
    DateTime? from;
    DateTime? to;

    public ExportWinBizDatabaseCommand(MandantOverviewListViewModelBase viewModel, string exportFile, bool exportJournal, bool exportInventar, DateTime? exportDate = null, DateTime? from = null, DateTime? to = null)
    {
      this.viewModel = viewModel;
      this.exportFile = exportFile;
      this.exportJournal = exportJournal;
      this.exportInventar = exportInventar;
      this.exportDate = exportDate;
      this.from = from;
      this.to = to;
    }

    public override bool CanExecute(object parameter)
    {
      // Only the view model is checked, so any parameter, including null, is accepted.
      return viewModel != null;
    }
    public override async Task ExecuteAsync(object parameter)
    {
      if (CanExecute(parameter))
      {
        // show busy anzeige
        viewModel.ManagementViewModel.IsBusy = true;

        ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
        bool exportWiederholung = false;
        // With exportDate null, the flag stays false and the view model's timestamp is used; with
        // exportDate set, the flag becomes true and that value is used instead.
        DateTime exportDatum = viewModel.ExportTimestamp;
        if (exportDate != null) { exportWiederholung = true; exportDatum = (DateTime)exportDate; }

        string winBizExportUnzipped;
        try
        {
          // The service call and the decompression both run on the thread pool so the UI stays
          // responsive; a failure in either is shown in a dialog and ends the command.
          var winBizExport = await Task.Run(() => management.ExportJournal4WinBiz9(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandant.ShowVatCode, exportJournal, exportInventar, exportWiederholung, exportDatum, from, to));
          winBizExportUnzipped = await Task.Run(() => Zip.DecompressString(winBizExport));
        }
        catch (Exception ex)
        {
          DisplayMessage(ex.Message);
          return;
        }

        // An empty result ends the command with a message formatted from from and to, which are
        // inserted even when they are null.
        if (String.IsNullOrEmpty(winBizExportUnzipped))
        {
          string message = String.Format(ManagementLocalization.NothingToExport, from, to);
          DisplayMessage(message);
          return;
        }

        try
        {
          await Task.Run(() =>
          {
            // Code page 1252 is the Windows Western European encoding, and append false overwrites
            // any existing file.
            Encoding win1252 = Encoding.GetEncoding(1252);
            using (StreamWriter sw = new System.IO.StreamWriter(exportFile, false, win1252))
            {
              sw.Write(winBizExportUnzipped);
            }
          });

          // save the export path
          string filePath = Path.GetDirectoryName(exportFile);
          // The folder, not the file name, is saved as WinBiz9ExportPath, which the repeat-export
          // command reads to prefill its save dialog.
          await management.SaveMandantSettingsAsync(new List<MandantSetting>() {new MandantSetting {
            Key = MandantSettingStrings.WinBiz9ExportPath,
            Value = filePath,
            MandantID = SecurityUserCache.Current.CurrentMandant.MandantID }
          }, SecurityUserCache.Current);

          // if it is an export from inventory, show success message and stop
          if (exportInventar)
          {
            string message = String.Format(ManagementLocalization.InventarExportSuccessful, exportFile);
            DialogService.Current.Alert(message,
                                         ManagementLocalization.InventarExportSuccessfulTitle, false);

            viewModel.ManagementViewModel.IsBusy = false;
            return;
          }

          // otherwise show details about the journal report 
          var journalReport = (await management.GetBuchungsExportDatesAsync(SecurityUserCache.Current)).Find(e =>
                       e.ExportBuchungDate.Year == exportDatum.Year && e.ExportBuchungDate.Month == exportDatum.Month && e.ExportBuchungDate.Day == exportDatum.Day &&
                       e.ExportBuchungDate.Hour == exportDatum.Hour && e.ExportBuchungDate.Minute == exportDatum.Minute && e.ExportBuchungDate.Second == exportDatum.Second);

          // The run found above matches exportDatum from the year down to the second, so fractions
          // of a second are ignored. Its id and the written file name feed the reporting view
          // model before that view becomes the main view.
          viewModel.ManagementViewModel.ExportBuchungRunReportingViewModel.ExportBuchungRunId = journalReport.ExportBuchungRunId;
          viewModel.ManagementViewModel.ExportBuchungRunReportingViewModel.FileName = exportFile;
          viewModel.ManagementViewModel.MainView = MainViewType.ExportBuchungRunReporting;

        }
        catch (Exception ex)
        {
          string info = ex.Message;
          DisplayMessage(info);
          return;
        }

        // hide busy anzeige
        viewModel.ManagementViewModel.IsBusy = false;
      }
    }

    /// <summary>
    /// Clears the busy flag before showing the alert, so the error paths in ExecuteAsync can simply
    /// return.
    /// </summary>
    private void DisplayMessage(String message)
    {
      viewModel.ManagementViewModel.IsBusy = false;
      DialogService.Current.Alert(message,
                                   ManagementLocalization.ExportToWinBiz, false);
    }
  }

  public class ExportWinBizCommandResult
  {
    public bool Success { get; set; }
    public string Message { get; set; }
  }
}

/*
 * Backs up the current mandant to the file path given as the command parameter. The service
 * returns a compressed backup, which is decompressed and written as UTF-8, overwriting the file.
 * The backup folder is then stored as MandantBackupPath, but only when it differs from the saved
 * value. Any failure is shown in an error dialog, and the finally block clears the busy flag on
 * every path once CanExecute has passed.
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
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
  public class BackupMandantCommand : BaseAsyncCommand
  {
    MandantOverviewListViewModelBase viewModel;

    public BackupMandantCommand(MandantOverviewListViewModelBase viewModel)
    {
      this.viewModel = viewModel;
    }

    public override bool CanExecute(object parameter)
    {
      // The parameter must be a non-blank string, because it is used directly as the target file
      // path.
      return viewModel != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter);
    }
    public override async Task ExecuteAsync(object parameter)
    {
      if (CanExecute(parameter))
      {
        string backupFile = parameter as string;
        ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();

        try
        {
        string compressedBackup = await management.BackupMandantAsync(SecurityUserCache.Current);
        // An empty backup from the server ends the command; the finally block still resets IsBusy.
        if (String.IsNullOrEmpty(compressedBackup)) return;

          string backup = Zip.DecompressString(compressedBackup);

          using (var sw = new System.IO.StreamWriter(backupFile, false, System.Text.Encoding.UTF8))
          {
            sw.Write(backup);
          }

          // save the backup path
          var pfadEinstellung = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.MandantBackupPath);
          // A missing setting or an empty value is treated as an empty string for the comparison
          // below.
          string mandantBackupPfad = pfadEinstellung != null && !String.IsNullOrEmpty(pfadEinstellung.StringValue) ? pfadEinstellung.StringValue : "";

          string filePath = System.IO.Path.GetDirectoryName(backupFile);

          // String.Equals compares ordinally and is case-sensitive, so the same folder written in
          // different casing is saved again.
          if(!filePath.Equals(mandantBackupPfad))
          {
            List<MandantSetting> settings = new System.Collections.Generic.List<MandantSetting>();
            settings.Add(new MandantSetting { Key = MandantSettingStrings.MandantBackupPath, Value = filePath, MandantID = SecurityUserCache.Current.CurrentMandant.MandantID });
            await management.SaveMandantSettingsAsync(settings, SecurityUserCache.Current);
          }

        }
        catch (Exception ex)
        {
          var result = new BackupMandantCommandResult { Success = false, Message = ex.Message.ToString() };
          if (result != null)
          {
            DialogService.Current.Alert(result.Message, ManagementLocalization.Error, false);
          }
        }
        finally
        {
          // hide busy anzeige
          viewModel.ManagementViewModel.IsBusy = false;
        }
      }
    }
  }

  public class BackupMandantCommandResult
  {
    public bool Success { get; set; }
    public string Message { get; set; }
  }
}

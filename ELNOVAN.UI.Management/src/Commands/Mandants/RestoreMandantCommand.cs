/*
 * Reads the chosen backup file as UTF-8 text and sends it, zipped, to the restore call together
 * with the session user. It then reloads the data that depends on the restored client. All loading
 * runs inside the try block and is collected in a RestoreMandantCommandResult. The session and the
 * list are changed only after the busy flag is cleared and success is confirmed. A restore that
 * fails leaves the session and list as they were and shows an alert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Accounting;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    /// <summary>
    /// Restores the current client from the backup file passed as the command parameter: the file
    /// written by BackupMandantCommand goes back to the server compressed, as the backup came.
    /// Afterwards the session and the client list show the restored client.
    /// </summary>
    public class RestoreMandantCommand : BaseAsyncCommand
    {
        private readonly MandantOverviewListViewModelBase viewModel;

        public RestoreMandantCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter);
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // An empty, blank or non-string parameter returns silently, without setting the busy
            // flag or showing an alert.
            if (!CanExecute(parameter))
            {
                return;
            }

            viewModel.ManagementViewModel.IsBusy = true;
            var result = new RestoreMandantCommandResult();
            try
            {
                var management = new ELNOVAN.CP.Management.Management();
                string backup = File.ReadAllText((string)parameter, Encoding.UTF8);
                string errorText = await management.RestoreMandantAsync(Zip.CompressString(backup), SecurityUserCache.Current);
                // A non-empty text from the server counts as failure. Success stays false, so the
                // text is later shown in the alert.
                if (!string.IsNullOrEmpty(errorText))
                {
                    result.Message = errorText;
                }
                else
                {
                    // The account cache is cleared before counting, so account data cached before
                    // the restore is not used for the restored client.
                    AccountsCache.ResetCache();
                    // The restored client is identified by the session's current client, whose ID
                    // is used for all three reloads.
                    Guid mandantId = SecurityUserCache.Current.CurrentMandant.MandantID;
                    // A page size of zero or less falls back to the last one used. For example,
                    // MandantPageSize 0 and LastMandantPageSize 25 request 25 clients per page.
                    int pageSize = viewModel.MandantPageSize > 0 ? viewModel.MandantPageSize : viewModel.LastMandantPageSize;
                    result.AccountCount = await Task.Run(() => new Accounting().CountNominalAccounts(mandantId, true));
                    result.Mandant = await Task.Run(() => management.GetMandant(mandantId, SecurityUserCache.Current));
                    result.MandantList = await Task.Run(() => management.GetMandants(SecurityUserCache.Current, false, viewModel.MandantListSearchPattern, pageSize, viewModel.MandantPageIndex));
                    // Success is set only after all three reloads return. An exception in any of
                    // them leaves it false and the catch supplies the message.
                    result.Success = true;
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            finally
            {
                viewModel.ManagementViewModel.IsBusy = false;
            }

            if (!result.Success)
            {
                DialogService.Current.Alert(result.Message, ManagementLocalization.Error, false);
                return;
            }

            // The session is updated only here, after the busy flag is already cleared, so a
            // failed restore never replaces the current client or its account count.
            SecurityUserCache.Current.AccountCount = result.AccountCount;
            SecurityUserCache.Current.CurrentMandant = result.Mandant;
            viewModel.MandantList.Clear();
            // A null list from the server empties the visible list instead of throwing.
            foreach (Mandant mandant in result.MandantList ?? new List<Mandant>())
            {
                viewModel.MandantList.Add(mandant);
            }
        }
    }
}

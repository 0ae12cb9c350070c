/*
 * Calls the management layer's ExportSerieRemoveAccountEntries for one date as background work
 * behind the mandant overview. BeforeExecute marks the shared ManagementViewModel busy,
 * ExecuteAsync makes the call with the current security user, and ExecuteAsyncCompleted clears the
 * busy flag and shows an alert only when there is something to report. A non-empty string returned
 * by the call becomes the message to show; a null or empty string leaves the work result null, so
 * no dialog appears.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System;
using System.ComponentModel;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    class ExportSerieRemoveAccountEntriesCommand : BaseBackgroundWorkerCommand
    {
        private MandantOverviewListViewModelBase viewModel;
        /// <summary>
        /// Must hold a value before the command runs: ExecuteAsync reads exportDate.Value, which
        /// throws InvalidOperationException when it is null, and that exception then reaches
        /// ExecuteAsyncCompleted as e.Error.
        /// </summary>
        private DateTime? exportDate;

        public ExportSerieRemoveAccountEntriesCommand(MandantOverviewListViewModelBase viewModel, DateTime? exportDate = null)
        {
            this.viewModel = viewModel;
            this.exportDate = exportDate;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            viewModel.ManagementViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            if (CanExecute(parameter))
            {
                ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
                DateTime dateTime = exportDate.Value;
                // The call runs on the worker thread and gets the current user from
                // SecurityUserCache together with the date.
                string result = management.ExportSerieRemoveAccountEntries(SecurityUserCache.Current, dateTime);
                if (!string.IsNullOrEmpty(result))
                {
                    var removeAccountEntriesResult = new RemoveAccountEntriesCommandResult();
                    removeAccountEntriesResult.Success = false;
                    removeAccountEntriesResult.Message = result;
                    eventArgs.Result = removeAccountEntriesResult;
                }
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            viewModel.ManagementViewModel.IsBusy = false;
            // A worker error yields a new result whose Message is the exception text and whose
            // Success keeps its default false; otherwise the worker's Result is cast, giving null
            // when nothing was set.
            RemoveAccountEntriesCommandResult removeAccountEntriesResult = e.Error == null ? e.Result as RemoveAccountEntriesCommandResult : new RemoveAccountEntriesCommandResult { Message = e.Error.Message };
            if (removeAccountEntriesResult != null)
            {
                DialogService.Current.Alert(removeAccountEntriesResult.Message, ManagementLocalization.ExportDatesDelete);
            }
        }
    }

    public class RemoveAccountEntriesCommandResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}

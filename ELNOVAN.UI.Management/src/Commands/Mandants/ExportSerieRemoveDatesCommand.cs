/*
 * Calls the management layer's ExportSerieRemoveDates for one date as background work, in the same
 * sequence as the account-entry removal: the busy flag is set in BeforeExecute, the call is made
 * in ExecuteAsync, and the busy flag is cleared with an optional alert in ExecuteAsyncCompleted.
 * Only a non-empty string from the call becomes a RemoveDatesCommandResult, so a silent success
 * shows no dialog.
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
    public class ExportSerieRemoveDatesCommand : BaseBackgroundWorkerCommand
    {
        private MandantOverviewListViewModelBase viewModel;
        private DateTime? exportDate;

        public ExportSerieRemoveDatesCommand(MandantOverviewListViewModelBase viewModel, DateTime? exportDate = null)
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
            // When CanExecute is false nothing is called and eventArgs.Result stays null, so the
            // completion step shows no alert.
            if (CanExecute(parameter))
            {
                ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
                // Throws InvalidOperationException when no date was passed to the constructor; its
                // message is then shown through the e.Error branch of ExecuteAsyncCompleted.
                DateTime dateTime = exportDate.Value;
                string result = management.ExportSerieRemoveDates(SecurityUserCache.Current, dateTime);
                if (!string.IsNullOrEmpty(result))
                {
                    var removeDatesCommandResult = new RemoveDatesCommandResult();
                    removeDatesCommandResult.Success = false;
                    removeDatesCommandResult.Message = result;
                    eventArgs.Result = removeDatesCommandResult;
                }
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            viewModel.ManagementViewModel.IsBusy = false;
            // e.Error takes priority over e.Result, so a thrown exception is always reported even
            // though no result object was set by the worker.
            RemoveDatesCommandResult removeDatesCommandResult = e.Error == null ? e.Result as RemoveDatesCommandResult : new RemoveDatesCommandResult { Message = e.Error.Message };
            if (removeDatesCommandResult != null)
            {
                DialogService.Current.Alert(removeDatesCommandResult.Message, ManagementLocalization.ExportDatesDelete);
            }
        }
    }

    public class RemoveDatesCommandResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}

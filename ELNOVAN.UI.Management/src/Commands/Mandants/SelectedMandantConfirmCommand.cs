using System;
using System.ComponentModel;
using ELNOVAN.CP.Accounting;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Management.ViewModels.Mandants;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    /// <summary>
    /// Confirms the client selected in the list and the business year chosen in the year dialog:
    /// loads the client's office and account count, then makes the client and year current in the
    /// session (the shell stores both as user settings and loads the client settings), offers the
    /// client's tools and closes the dialog.
    /// </summary>
    public class SelectedMandantConfirmCommand : BaseBackgroundWorkerCommand, ICloseActionCommand
    {
        private readonly MandantOverviewListViewModelBase viewModel;

        public SelectedMandantConfirmCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        public Action CloseAction { get; set; }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.SelectedMandant != null && SecurityUserCache.Current != null;
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            ShouldStop = !CanExecute(parameter);
            if (!ShouldStop)
            {
                viewModel.ManagementViewModel.IsBusy = true;
            }
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            var mandant = viewModel.SelectedMandant;
            var management = new ELNOVAN.CP.Management.Management();
            eventArgs.Result = new SelectedMandantConfirmCommandResult
            {
                Office = management.GetOffice(mandant.OfficeID, SecurityUserCache.Current),
                AccountCount = new Accounting().CountNominalAccounts(mandant.MandantID, true)
            };
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            viewModel.ManagementViewModel.IsBusy = false;
            if (e.Error == null && e.Result is SelectedMandantConfirmCommandResult result)
            {
                // The year goes first: the session computes the accounting dates of the client
                // from the year it holds when the client is assigned.
                SecurityUserCache.Current.CurrentYear = viewModel.SelectedBusinessYear;
                SecurityUserCache.Current.Office = result.Office;
                SecurityUserCache.Current.AccountCount = result.AccountCount;
                SecurityUserCache.Current.CurrentMandant = viewModel.SelectedMandant;
                viewModel.RefreshMandantList();
                viewModel.UpdateMandantToolsMenu();
            }

            CloseAction?.Invoke();
        }
    }
}

/*
 * Requests a TAN for the cached user, by SMS or e-mail as chosen in the TAN login dialog. It shows
 * a could-not-send alert whenever the request does not report true. The command needs a signed-in
 * user in SecurityUserCache.
 */
using System.ComponentModel;

using ELNOVAN.CP.Management;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Shell.ViewModels;
using ELNOVAN.UI.Shell.Localization;

namespace ELNOVAN.UI.Shell.Commands.Tan
{
    public class SendTanCommand : BaseBackgroundWorkerCommand
    {
        private TanLoginDialogViewModel viewModel;

        public SendTanCommand(TanLoginDialogViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && SecurityUserCache.Current != null;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            // SMS is checked first, so it wins if both flags are set; with neither flag set, no
            // request is made and Result stays null.
            var management = new ELNOVAN.CP.Management.Management();

            // only one option can be selected
            if (viewModel.SendTanBySms)
            {
                eventArgs.Result = management.RequestTanConfirmation(SecurityUserCache.Current, TanSendingMethod.Sms);
            }
            else if (viewModel.SendTanByMail)
            {
                eventArgs.Result = management.RequestTanConfirmation(SecurityUserCache.Current, TanSendingMethod.Email);
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // A null Result, as when no sending option was chosen, and a false reply both lead to
            // the alert.
            if (!((e.Result is bool) && ((bool)e.Result)))
            {
                DialogService.Current.Alert(ShellLocalization.CouldNotSendTanNumber, ShellLocalization.CouldNotSendTanNumberTitle);
            }
        }
    }
}

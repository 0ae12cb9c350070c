/*
 * Confirms the TAN typed into the TAN login dialog. The work step checks the TAN with the server;
 * for a mandant administrator who picked an office, it also saves that office on the user record.
 * The completion step mirrors the office into SecurityUserCache and runs the caller's additional
 * action, or shows a wrong-TAN alert. IsBusy is raised in BeforeExecute and cleared by the
 * CommandFinished handler.
 */
using System;
using System.ComponentModel;

using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Shell.ViewModels;
using ELNOVAN.UI.Shell.Localization;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Shell.Commands.Tan
{
    public class ConfirmTanCommand : BaseBackgroundWorkerCommand
    {
        private TanLoginDialogViewModel viewModel;
        /// <summary>
        /// Supplied by the caller and run only after the TAN has been confirmed.
        /// </summary>
        private System.Action additionalAction;

        public ConfirmTanCommand(TanLoginDialogViewModel viewModel, System.Action additionalAction)
        {
            this.viewModel = viewModel;
            this.additionalAction = additionalAction;
            this.CommandFinished += OnCommandFinished;
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);

            viewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            var management = new ELNOVAN.CP.Management.Management();
            bool result = management.TanConfirmationLogin(SecurityUserCache.Current, viewModel.TanNumber);

            // set new office
            if (result && SecurityUserCache.Current.CheckAccess(Role.MANDANTADMINISTRATOR) && viewModel.SelectedOffice != null)
            {
                // The user is loaded fresh from the server and saved back with the new OfficeID.
                var user = management.GetUser(SecurityUserCache.Current.UserID, SecurityUserCache.Current);
                user.OfficeID = viewModel.SelectedOffice.OfficeID;
                // The confirmation and old-password fields are filled from the loaded record's own
                // values rather than left unset before SaveUser.
                user.PasswordConfirmation = user.Password;
                user.OldPassword = user.OriginalPassword;
                management.SaveUser(user, SecurityUserCache.Current);
            }

            // A rejected TAN yields false; the office is then neither saved nor changed in the
            // cache.
            eventArgs.Result = result;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // The role and office checks below repeat those of the work step, so the cache changes
            // under the same conditions as the saved record.
            if ((e.Result is bool) && ((bool)e.Result))
            {
                // change current office
                if (SecurityUserCache.Current.CheckAccess(Role.MANDANTADMINISTRATOR) && viewModel.SelectedOffice != null)
                {
                    SecurityUserCache.Current.OfficeID = viewModel.SelectedOffice.OfficeID;
                    SecurityUserCache.Current.Office = viewModel.SelectedOffice;
                }
                // perform additional action
                if (this.additionalAction != null)
                    this.additionalAction();
            }
            else
            {
                DialogService.Current.Alert(ShellLocalization.WrongTanNumber, ShellLocalization.WrongTanNumberTitle);
            }
        }

        public override bool CanExecute(object parameter)
        {
            // A null or empty TAN blocks execution.
            return viewModel != null
                && !String.IsNullOrEmpty(viewModel.TanNumber);
        }

        private void OnCommandFinished(object sender, EventArgs eventArgs)
        {
            viewModel.IsBusy = false;
        }
    }
}

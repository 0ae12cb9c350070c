/*
 * Decides how the selected user may be removed and then runs DeleteUserCommand. The background run
 * asks the back end whether the user is linked to any client. On completion, a linked user can
 * only be deactivated, after a confirmation. An unlinked user gets a three-way choice: the confirm
 * result removes, any other non-cancel result deactivates, and cancel does nothing.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Users;
using System.ComponentModel;

namespace ELNOVAN.UI.Management.Commands.Users
{
    public class SelectDeleteUserMethodCommand : BaseBackgroundWorkerCommand
    {
		#region // FIELDS

		private readonly ManagementViewModel managementViewModel;
		private readonly IEditableUserViewModel editableUserViewModel;

        #endregion

        public SelectDeleteUserMethodCommand(ManagementViewModel managementViewModel, IEditableUserViewModel editableUserViewModel)
        {
            this.managementViewModel = managementViewModel;
            this.editableUserViewModel = editableUserViewModel;
        }

        public override void BeforeExecute(object parameter)
        {
            managementViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
            eventArgs.Result = management.HasUserMandantAssociations(editableUserViewModel.CurrentUser, SecurityUserCache.Current);
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // The busy flag is cleared before any dialog appears; the DeleteUserCommand started
            // below sets it again in its own BeforeExecute.
            managementViewModel.IsBusy = false;
            // Without the association check neither deletion nor deactivation is offered.
            if (e.Error != null)
            {
                return;
            }

            if (e.Result is bool && (bool)e.Result)  // if has user mandant association - DEACTIVATE
            {
                var result = DialogService.Current.Confirm(ManagementLocalization.DeactivateUserDialogMessage, ManagementLocalization.DeleteUserDialogTitle, ManagementLocalization.Deactivate, ManagementLocalization.CancelLower, false);
                if (result == true)
                {
                    // Passing false as the parameter makes DeleteUserCommand deactivate the user.
                    // Its onlyDeleted argument is false, so the reload passes false to GetUsers.
                    new DeleteUserCommand(managementViewModel, editableUserViewModel, false).Execute(false);
                }
            }
            else
            {
                var result = DialogService.Current.ConfirmOrCancel(ManagementLocalization.DeleteUserDialogMessage, ManagementLocalization.DeleteUserDialogTitle);
                if (result != ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Cancel)
                {
                    // The parameter is true only for Confirm, so that result removes the user and
                    // any other non-cancel result deactivates it.
                    new DeleteUserCommand(managementViewModel, editableUserViewModel, false).Execute(result == ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Confirm);
                }
            }
        }

        public override bool CanExecute(object parameter)
        {
            // Same rule as DeleteUserCommand: a missing selection or the logged-in user's own
            // account disables the command.
            return managementViewModel != null && editableUserViewModel != null && editableUserViewModel.CurrentUser != null && editableUserViewModel.CurrentUser.UserID != SecurityUserCache.Current.UserID;
        }
    }
}

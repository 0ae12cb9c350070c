using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Users;

namespace ELNOVAN.UI.Management.Commands.Users
{
    /// <summary>
    /// Asks for confirmation and then removes the selected deactivated user for good; the list of
    /// deactivated users is reloaded afterwards.
    /// </summary>
    public class ConfirmDeleteDeactivatedUserCommand : BaseCommand
    {
        private readonly ManagementViewModel managementViewModel;
        private readonly IEditableUserViewModel editableUserViewModel;

        public ConfirmDeleteDeactivatedUserCommand(ManagementViewModel managementViewModel, IEditableUserViewModel editableUserViewModel)
        {
            this.managementViewModel = managementViewModel;
            this.editableUserViewModel = editableUserViewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return managementViewModel != null && editableUserViewModel != null && editableUserViewModel.CurrentUser != null;
        }

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter)
                && DialogService.Current.Confirm(ManagementLocalization.DeleteUserDialogMessage, ManagementLocalization.DeleteUserDialogTitle))
            {
                // true removes the user; the list is reloaded with the deactivated users only.
                new DeleteUserCommand(managementViewModel, editableUserViewModel, true).Execute(true);
            }
        }
    }
}

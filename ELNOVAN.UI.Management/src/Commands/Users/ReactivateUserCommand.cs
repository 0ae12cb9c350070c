/*
 * Reactivates a user by saving it with its delete timestamp and delete user cleared, passing the
 * logged-in user from SecurityUserCache to the save. The save runs on a worker thread. A null or
 * failed result shows the collected errors in an alert and leaves the list as it is.
 */
using System.Threading.Tasks;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Users;

namespace ELNOVAN.UI.Management.Commands.Users
{
    /// <summary>
    /// Reactivates the selected deactivated user by clearing its delete marks and saving it, then
    /// reloads the deactivated list, which the user leaves.
    /// </summary>
    public class ReactivateUserCommand : BaseAsyncCommand
    {
        private readonly DeactivatedUsersOverviewListViewModel viewModel;

        public ReactivateUserCommand(DeactivatedUsersOverviewListViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.CurrentUser != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            if (CanExecute(parameter))
            {
                var user = viewModel.CurrentUser;
                user.DeleteTS = null;
                user.DeleteUser = null;

                var management = new ELNOVAN.CP.Management.Management();
                var savedUser = await Task.Run(() => management.SaveUser(user, SecurityUserCache.Current));
                // A null result has no errors to show, so the alert gets a null message in that
                // case.
                if (savedUser == null || savedUser.HasErrors)
                {
                    DialogService.Current.Alert(savedUser?.GetAllErrorsAsString(), ManagementLocalization.Error);
                    return;
                }

                // The selection is cleared before the reload, because the reactivated user no
                // longer belongs to the deactivated list.
                viewModel.CurrentUser = null;
                viewModel.ReloadUserList();
            }
        }
    }
}

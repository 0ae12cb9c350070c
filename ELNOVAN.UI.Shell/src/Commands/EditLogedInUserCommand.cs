/*
 * Opens the logged-in user's own account in the user edit dialog. The user and the user's settings
 * are fetched off the UI thread. An EditDialogUserViewModel is then set up with password editing
 * off and restart support on. It is wired to a SaveUserCommand whose close action closes the
 * dialog and restarts the application when the save requires it. Data pool credentials come from
 * the user settings, and nothing is shown when no user is returned.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using System.Threading.Tasks;
using System.Windows;
using ELNOVAN.Common.Localization;
using ELNOVAN.UI.Management.ViewModels.Users;
using ELNOVAN.UI.Management.Commands.Users;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Shell.Localization;

namespace ELNOVAN.UI.Shell.Commands
{
    public class EditLogedInUserCommand : BaseAsyncCommand
    {
        private ViewModels.MainWindowViewModel _viewModel;

        public EditLogedInUserCommand(ViewModels.MainWindowViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return _viewModel != null
                && _viewModel.SelectedModule != null
                && _viewModel.SelectedModule.Module != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();

            // Both calls run on the thread pool and are awaited one after the other, so the UI
            // thread is not blocked while they run. Each call is keyed by the cached user's ID.
            ELNOVAN.Common.Management.User user = await Task.Run(() => management.GetUser(ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.UserID, ELNOVAN.UI.Common.Cache.SecurityUserCache.Current));
            System.Collections.Generic.List<ELNOVAN.Common.Management.UserSetting> userSettings = await Task.Run(() => management.GetUserSettings(ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.UserID));

            EditDialogUserViewModel editDialogUserViewModel = new EditDialogUserViewModel(management);
            if (user != null)
            {
                editDialogUserViewModel.User = user;
                editDialogUserViewModel.CanEditPassword = false;
                editDialogUserViewModel.CanRequiredRestart = true;
                // The password field starts empty, and OldPassword carries the stored original for
                // the save.
                editDialogUserViewModel.User.Password = string.Empty;
                editDialogUserViewModel.User.OldPassword = editDialogUserViewModel.User.OriginalPassword;

                Dialogs.CreateNewUserDialog createNewUserView = new Dialogs.CreateNewUserDialog();
                editDialogUserViewModel.SaveUserCommand = new SaveUserCommand(management, editDialogUserViewModel);
                // The close action captures the dialog, so it is assigned after the dialog is
                // created. When a restart is required, the alert is shown, then a new instance
                // starts and this one shuts down.
                editDialogUserViewModel.SaveUserCommand.CloseAction =
                    () =>
                    {
                        createNewUserView.Close();
                        if (editDialogUserViewModel.RestartRequired)
                        {
                            DialogService.Current.Alert(ShellLocalization.RestartRequired, ShellLocalization.RestartRequiredTitle, false);
                            System.Windows.Forms.Application.Restart();
                            Application.Current.Shutdown();
                        }
                    };

                // A missing key leaves the value null through the null-conditional access instead
                // of throwing.
                editDialogUserViewModel.DataPoolUserName = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolUser)?.Value;
                editDialogUserViewModel.DataPoolPassword = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolPassword)?.Value;

                // Activated runs before the view model becomes the DataContext, and setting the
                // owner ties the modal dialog to the main window.
                editDialogUserViewModel.Activated();
                createNewUserView.DataContext = editDialogUserViewModel;
                createNewUserView.Owner = Application.Current.MainWindow;
                createNewUserView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                createNewUserView.ShowDialog();
            }
        }
    }
}

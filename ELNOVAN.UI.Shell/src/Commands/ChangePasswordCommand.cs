/*
 * Opens the password editor for the signed-in user. The background step does nothing. The
 * completion step builds an EditPasswordViewModel over SecurityUserCache.Current, shows
 * EditPasswordDialog modally over the main window and lets the view model's save command close it.
 * The command can run only while the shell has a selected module with a loaded Module.
 */
using System.ComponentModel;

using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Shell.ViewModels;
using ELNOVAN.UI.Shell.Dialogs;
using ELNOVAN.UI.Management.ViewModels;
using System.Windows;
using System;



namespace ELNOVAN.UI.Shell.Commands
{
    public class ChangePasswordCommand : BaseBackgroundWorkerCommand
    {
        private MainWindowViewModel _viewModel;

        public ChangePasswordCommand(MainWindowViewModel viewModel)
        {
            this._viewModel = viewModel;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            // There is nothing to fetch, so the work step returns at once and all dialog work
            // happens in ExecuteAsyncCompleted.
            return;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            EditPasswordDialog dialog = new EditPasswordDialog();
            EditPasswordViewModel viewModel = new EditPasswordViewModel(SecurityUserCache.Current)
            {
                IsNotNewUser = true  
            };

            // Blanks the password on the view model's user so the editor opens with an empty
            // password field.
            viewModel.User.Password = String.Empty;

            dialog.DataContext = viewModel;
            dialog.Owner = Application.Current.MainWindow;
            // This lets SavePasswordCommand close the dialog; ShowDialog blocks until the dialog
            // has been closed.
            viewModel.SavePasswordCommand.CloseAction = () => dialog.Close();
            dialog.ShowDialog();
        }

        public override bool CanExecute(object parameter)
        {
            return this._viewModel != null && this._viewModel.SelectedModule != null && this._viewModel.SelectedModule.Module != null;
        }
    }
}

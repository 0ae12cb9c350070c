/*
 * Switches user by restarting the whole application. The background step is empty, so all work
 * happens on completion. The command is enabled only while the main window view model has a
 * selected module whose Module is set.
 */
using ELNOVAN.UI.Common.Base;
using System.ComponentModel;
using System.Windows;

namespace ELNOVAN.UI.Shell.Commands
{
    public class ChangeLogedInUserCommand : BaseBackgroundWorkerCommand
    {
        private ViewModels.MainWindowViewModel _viewModel;

        public ChangeLogedInUserCommand(ViewModels.MainWindowViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // Restart launches a new instance, and Shutdown then ends this WPF one.
            System.Windows.Forms.Application.Restart();
            Application.Current.Shutdown();
        }

        public override bool CanExecute(object parameter)
        {
            return _viewModel != null
                && _viewModel.SelectedModule != null
                && _viewModel.SelectedModule.Module != null;
        }
    }
}

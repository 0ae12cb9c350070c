/*
 * Ends the session by shutting the whole WPF application down once the background step completes.
 * No server call is made, and CanExecute always allows the command.
 */
using System.ComponentModel;
using System.Windows;

using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Shell.ViewModels;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Shell.Commands
{
    public class LogoutCommand : BaseBackgroundWorkerCommand
    {
        private IManagement _management;

        public LogoutCommand(IManagement management)
        {
            this._management = management;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            // The return value is discarded, so this work step has no effect and the shutdown
            // follows directly.
            this.CanExecute(parameter);
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }
    }
}

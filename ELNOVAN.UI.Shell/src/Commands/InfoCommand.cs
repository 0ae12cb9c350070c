/*
 * Shows an about box with the application title, the assembly version and the build date and time,
 * all read from the executing assembly. This happens on completion of an empty background step.
 */
using ELNOVAN.UI.Common.Base;
using System.ComponentModel;
using System.Windows;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Shell.Localization;
using System.Reflection;
using ELNOVAN.UI.Shell.Extensions;

namespace ELNOVAN.UI.Shell.Commands
{
    public class InfoCommand : BaseBackgroundWorkerCommand
    {
        private ViewModels.MainWindowViewModel _viewModel;

        public InfoCommand(ViewModels.MainWindowViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // Version.ToString gives all four parts, for example 1.2.0.0.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            System.DateTime buildTime = Assembly.GetExecutingAssembly().GetDate();
            // InfoContent receives five arguments in order: {0} app title, {1} version, {2} short
            // date, {3} short time, {4} build year. The format string may use indices 0 to 4; a
            // higher index throws FormatException.
            DialogService.Current.Alert(
                    string.Format(
                    ShellLocalization.InfoContent,
                    ShellLocalization.AppsMenuTitle,
                    version,
                    buildTime.ToShortDateString(),
                    buildTime.ToShortTimeString(),
                    buildTime.Year.ToString()),
                    ShellLocalization.Info,
                    true);
        }

        public override bool CanExecute(object parameter)
        {
            return _viewModel != null
                && _viewModel.SelectedModule != null
                && _viewModel.SelectedModule.Module != null;
        }
    }
}

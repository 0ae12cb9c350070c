using ELNOVAN.UI.Shell.ViewModels;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Shell
{
    public class WindowService : IWindowService
    {
        /// <summary>
        /// The main window opens only after a successful login, at the place the user left it.
        /// </summary>
        public bool ShowDialog(RadWindow window, object viewModel)
        {
            if (viewModel is MainWindowViewModel mainWindowViewModel)
            {
                if (!mainWindowViewModel.Login())
                {
                    return false;
                }

                mainWindowViewModel.RestoreUserPreferences(window);
            }

            window.DataContext = viewModel;
            return window.ShowDialog() == true;
        }
    }
}

using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Shell
{
    public interface IWindowService
    {
        /// <summary>
        /// Shows the window with the view model as its data context; false when it does not open
        /// or closes without a positive result.
        /// </summary>
        bool ShowDialog(RadWindow window, object viewModel);
    }
}

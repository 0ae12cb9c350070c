/*
 * Hosts the shell's RadWindow. Before it closes, the selected module's main view model is
 * deactivated, and unless the close is cancelled, the window state, position and size are saved
 * through the view model.
 */
using ELNOVAN.UI.Shell.ViewModels;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Shell
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : RadWindow
	{
		public MainWindow()
		{
			InitializeComponent();
		}

		private void MainWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
		{
			MainWindowViewModel model = this.DataContext as MainWindowViewModel;

			//On Window Closing SelectedModules do some tasks
			if (model != null)
			{
				model.SelectedModule.Module.MainViewModel.Deactivated();

				// Cancel is nullable; null counts as not cancelled.
				if (e.Cancel == null || !e.Cancel.Value)
				{
					model.SaveUserPreferences(WindowState, Left, Top, Height, Width);
				}
			}
		}
	}
}

/*
 * Dialog window whose double-click handler runs the view model's confirm command. The command runs
 * only when the DataContext is a SelectProductDialogViewModel and the command can execute, so a
 * double-click acts like confirming.
 */
using ELNOVAN.UI.Betriebsdaten.ViewModels.StockInventory;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.StockInventory
{
    public partial class SelectProductDialog : RadWindow
    {
        public SelectProductDialog()
        {
            InitializeComponent();
        }

        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SelectProductDialogViewModel viewModel = this.DataContext as SelectProductDialogViewModel;

            if (viewModel != null &&
                viewModel.ConfirmCommand != null &&
                viewModel.ConfirmCommand.CanExecute(null))
            {
                viewModel.ConfirmCommand.Execute(null);
            }
        }
    }
}

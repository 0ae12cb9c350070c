/*
 * OK closes the final-inventory import window with a DialogResult of true and cancel with false,
 * which tells the opener whether to go on with the import.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ImportFinalInventoryDialog
{
    public partial class ImportFinalInventoryDialogView : RadWindow
    {
        public ImportFinalInventoryDialogView()
        {
            InitializeComponent();
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}

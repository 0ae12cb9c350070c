/*
 * Ends the new-finance-account confirmation: OK closes the window with a DialogResult of true, and
 * cancel closes it with false, so whoever opened it can tell the two apart.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ConfirmNewFinanceAccountDialog
{
    public partial class ConfirmNewFinanceAccountDialog : RadWindow
    {
        public ConfirmNewFinanceAccountDialog()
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

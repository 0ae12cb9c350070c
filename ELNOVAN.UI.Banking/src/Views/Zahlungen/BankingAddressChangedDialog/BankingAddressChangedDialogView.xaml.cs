/*
 * Dialog window whose only code-behind action is closing itself when its close button is clicked.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.BankingAddressChangedDialog
{

    public partial class BankingAddressChangedDialogView : RadWindow
    {
        public BankingAddressChangedDialogView()
        {
            InitializeComponent();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

/*
 * OK closes the copy-client window with a DialogResult of true and cancel with false, so the code
 * that opened it can tell a confirmed copy from an abandoned one.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.CopyMandantDialog
{
    public partial class CopyMandantDialogView : RadWindow
    {
        public CopyMandantDialogView()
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

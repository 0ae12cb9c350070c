/*
 * Code-behind of the DaldaRia import window: OK and Cancel each set DialogResult, true or false,
 * before closing, so the window's result tells confirm from cancel.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ImportFromDaldaRiaDialog
{
    public partial class ImportFromDaldaRiaDialogView : RadWindow
    {
        public ImportFromDaldaRiaDialogView()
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

/*
 * Code-behind of the one-click data-pool window: OK sets DialogResult to true and Cancel to false,
 * each then closing the window, so its result tells confirm from cancel.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.OneClickToDataPoolDialog
{
    public partial class OneClickToDataPoolDialogWindow : RadWindow
    {
        public OneClickToDataPoolDialogWindow()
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

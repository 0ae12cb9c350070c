/*
 * Code-behind for a Telerik RadWindow used as the cash import dialog; OK and Cancel set
 * DialogResult to true or false before closing, so the caller can tell which button ended it.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ImportCashDialog
{
    /// <summary>
    /// Interaction logic for ShowImportCashDialog.xaml
    /// </summary>
    public partial class ShowImportCashDialog : RadWindow
    {

        public ShowImportCashDialog()
        {
            InitializeComponent();
        }

        #region Event Handler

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
        #endregion
    }
}

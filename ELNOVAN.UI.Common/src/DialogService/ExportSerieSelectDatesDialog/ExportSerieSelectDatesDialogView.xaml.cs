/*
 * Code-behind for a Telerik RadWindow dialog with confirm and cancel handlers. Confirm sets
 * DialogResult to true and cancel sets it to false before closing, so the caller can tell which
 * button ended the dialog.
 */
namespace ELNOVAN.UI.Common.DialogService.ExportSerieSelectDatesDialog
{
    using System.Windows;

    using Telerik.Windows.Controls;

    public partial class ExportSerieSelectDatesDialogView : RadWindow
    {
        public ExportSerieSelectDatesDialogView()
        {
            this.InitializeComponent();
        }

        #region EventHandling

        private void ConfirmButtonClicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void CancelButtonClicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion EventHandling
    }
}

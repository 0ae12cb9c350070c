/*
 * Code-behind for the data pool result window. Its single button handler closes the window without
 * setting DialogResult.
 */
namespace ELNOVAN.UI.Common.DialogService.ExportToDatapoolResultDialog
{
    using System.Windows;

    using Telerik.Windows.Controls;

    public partial class ExportToDatapoolResultDialogWindow : RadWindow
    {
        public ExportToDatapoolResultDialogWindow()
        {
            this.InitializeComponent();
        }

        #region EventHandling

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion EventHandling
    }
}

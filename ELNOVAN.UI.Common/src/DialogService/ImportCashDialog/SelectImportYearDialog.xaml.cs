/*
 * Code-behind for a RadWindow that asks for an import year. OK and Cancel set DialogResult to true
 * or false respectively before closing.
 */
namespace ELNOVAN.UI.Common.DialogService.ImportCashDialog
{
    using System.Windows;

    public partial class SelectImportYearDialog : Telerik.Windows.Controls.RadWindow
    {
        public SelectImportYearDialog()
        {
            this.InitializeComponent();
            this.radDatePicker.Culture = new System.Globalization.CultureInfo("de-CH");
            // A short date pattern of "yyyy" makes the date picker display only the year of the
            // selected date.
            this.radDatePicker.Culture.DateTimeFormat.ShortDatePattern = "yyyy";
        }

        #region EventHandling

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion EventHandling
    }
}

using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Mandanten
{
    /// <summary>
    /// Picks the business year of the client selected in the client list; its confirm command
    /// makes client and year current and closes the dialog.
    /// </summary>
    public partial class SelectMandantYearDialog : RadWindow
    {
        public SelectMandantYearDialog()
        {
            this.InitializeComponent();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

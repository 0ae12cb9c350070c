/*
 * Code-behind for a Telerik RadWindow shown once a payment file exists. Its only handler,
 * OnOpenBankUrl, just calls Close and sets no DialogResult.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.ShowPaymentFileCreatedDialog
{
    /// <summary>
    /// Interaktionslogik für ShowPaymentFileCreatedDialogView.xaml
    /// </summary>
    public partial class ShowPaymentFileCreatedDialogView : RadWindow
    {
        public ShowPaymentFileCreatedDialogView()
        {
            InitializeComponent();
        }

        private void OnOpenBankUrl(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

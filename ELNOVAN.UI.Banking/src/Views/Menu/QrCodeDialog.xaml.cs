/*
 * Loads the XAML markup of the QR code dialog.
 */
namespace ELNOVAN.UI.Banking.Views.Menu
{
    using System.Windows.Controls;

    public partial class QrCodeDialog
    {
        public QrCodeDialog()
        {
            this.InitializeComponent();
        }
    }
}

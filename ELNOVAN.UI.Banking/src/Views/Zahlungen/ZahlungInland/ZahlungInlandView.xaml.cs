/*
 * Loads the XAML markup of the domestic payment view.
 */
namespace ELNOVAN.UI.Banking.Views.Zahlungen.ZahlungInland
{
    using System.Windows.Controls;

    public partial class ZahlungInlandView
    {
        public ZahlungInlandView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Loads the XAML markup of the foreign payment view.
 */
namespace ELNOVAN.UI.Banking.Views.Zahlungen.ZahlungAusland
{
    using System.Windows.Controls;

    public partial class ZahlungAuslandView
    {
        public ZahlungAuslandView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Loads the XAML markup of the account statement (Kontoauszug) view.
 */
namespace ELNOVAN.UI.Banking.Views.Kontoauszug
{
    using System.Windows.Controls;

    public partial class KontoauszugView
    {
        public KontoauszugView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Loads the XAML markup of the payment editing view.
 */
namespace ELNOVAN.UI.Banking.Views.Zahlungen
{
    using System.Windows.Controls;

    public partial class EditZahlungView
    {
        public EditZahlungView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Loads the XAML markup of the booking template editing view of the Kontoabgleich area.
 */
namespace ELNOVAN.UI.Banking.Views.KontoabgleichBookingTemplate
{
    using System.Windows.Controls;

    public partial class KontoabgleichEditBookingTemplateView
    {
        public KontoabgleichEditBookingTemplateView()
        {
            this.InitializeComponent();
        }
    }
}

namespace ELNOVAN.UI.Banking.Views.KontoabgleichBookingTemplate
{
    using System.Windows.Controls;

    public partial class KontoabgleichCreateBookingTemplateView
    {
        public KontoabgleichCreateBookingTemplateView()
        {
            this.InitializeComponent();
        }
    }
}

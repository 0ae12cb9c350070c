/*
 * Loads the XAML markup of the document reader (Belegleser) view.
 */
namespace ELNOVAN.UI.Banking.Views.Zahlungen.Belegleser
{
    using System.Windows.Controls;

    public partial class BelegleserView
    {
        public BelegleserView()
        {
            this.InitializeComponent();
        }
    }
}

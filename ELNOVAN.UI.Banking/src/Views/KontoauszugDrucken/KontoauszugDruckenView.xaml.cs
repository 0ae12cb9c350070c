/*
 * Loads the XAML markup of the view for printing account statements.
 */
namespace ELNOVAN.UI.Banking.Views.KontoauszugDrucken
{
    using System.Windows.Controls;

    public partial class KontoauszugDruckenView
    {
        public KontoauszugDruckenView()
        {
            this.InitializeComponent();
        }
    }
}

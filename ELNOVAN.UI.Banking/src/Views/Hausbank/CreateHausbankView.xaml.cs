/*
 * Loads the XAML markup of the view for creating a house bank.
 */
namespace ELNOVAN.UI.Banking.Views.Hausbank
{
    using System.Windows.Controls;

    public partial class CreateHausbankView
    {
        public CreateHausbankView()
        {
            this.InitializeComponent();
        }
    }
}

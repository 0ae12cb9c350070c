/*
 * Loads the XAML markup of the house bank editing view.
 */
namespace ELNOVAN.UI.Banking.Views.Hausbank
{
    using System.Windows.Controls;

    public partial class EditHausbankView
    {
        public EditHausbankView()
        {
            this.InitializeComponent();
        }
    }
}

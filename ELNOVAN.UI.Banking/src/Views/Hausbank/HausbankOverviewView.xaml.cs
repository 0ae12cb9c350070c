/*
 * Loads the XAML markup of the house bank overview.
 */
namespace ELNOVAN.UI.Banking.Views.Hausbank
{
    using System.Windows.Controls;

    public partial class HausbankOverviewView
    {
        public HausbankOverviewView()
        {
            this.InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Mandants
{
    /// <summary>
    /// Shown while no client is selected.
    /// </summary>
    public partial class NoMandantView : UserControl
    {
        public NoMandantView()
        {
            this.InitializeComponent();
        }
    }
}

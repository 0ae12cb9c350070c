using System.Windows.Controls;

namespace ELNOVAN.UI.Taltanor.View
{
    /// <summary>
    /// The module's main area: the screen chosen by TaltanorViewType.
    /// </summary>
    public partial class TaltanorView : UserControl
    {
        public TaltanorView()
        {
            this.InitializeComponent();
        }
    }
}

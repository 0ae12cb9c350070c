using System.Windows.Controls;

namespace ELNOVAN.UI.Controlling.Views
{
    /// <summary>
    /// Interaction logic for ControllingView.xaml
    /// </summary>
    public partial class ControllingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; ControllingModule sets the data context.
        /// </summary>
        public ControllingView()
        {
            this.InitializeComponent();
        }
    }
}

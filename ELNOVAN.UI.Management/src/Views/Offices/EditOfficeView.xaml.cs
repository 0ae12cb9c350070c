using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Offices
{
    /// <summary>
    /// Create or edit an office.
    /// </summary>
    public partial class EditOfficeView : UserControl
    {
        public EditOfficeView()
        {
            this.InitializeComponent();
        }
    }
}

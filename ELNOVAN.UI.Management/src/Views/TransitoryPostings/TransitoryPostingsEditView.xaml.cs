using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.TransitoryPostings
{
    /// <summary>
    /// Create or edit a transitory-postings template.
    /// </summary>
    public partial class TransitoryPostingsEditView : UserControl
    {
        public TransitoryPostingsEditView()
        {
            this.InitializeComponent();
        }
    }
}

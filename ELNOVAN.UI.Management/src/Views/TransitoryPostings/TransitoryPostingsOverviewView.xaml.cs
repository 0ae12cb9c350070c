using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.TransitoryPostings
{
    /// <summary>
    /// The list of transitory-postings templates.
    /// </summary>
    public partial class TransitoryPostingsOverviewView : UserControl
    {
        public TransitoryPostingsOverviewView()
        {
            this.InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace ELNOVAN.UI.Taltanor.View.Umkontierungsschema
{
    /// <summary>
    /// The re-posting scheme: the article rules with their expense and income accounts, filtered
    /// by the chosen display filter.
    /// </summary>
    public partial class UmkontierungsschemaView : UserControl
    {
        public UmkontierungsschemaView()
        {
            this.InitializeComponent();
        }
    }
}

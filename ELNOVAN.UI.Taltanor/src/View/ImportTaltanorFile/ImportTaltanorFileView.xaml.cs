using System.Windows.Controls;

namespace ELNOVAN.UI.Taltanor.View.ImportTaltanorFile
{
    /// <summary>
    /// The invoice import screen: choose files, see which are invoices, import them.
    /// </summary>
    public partial class ImportTaltanorFileView : UserControl
    {
        public ImportTaltanorFileView()
        {
            this.InitializeComponent();
        }
    }
}

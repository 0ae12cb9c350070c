using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    /// <summary>
    /// Lists the parts to import or export; the dialog service sets the commands of its buttons.
    /// </summary>
    public partial class ImportExportDialog : RadWindow
    {
        public ImportExportDialog()
        {
            InitializeComponent();
        }
    }
}

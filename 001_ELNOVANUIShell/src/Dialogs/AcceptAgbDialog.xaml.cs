namespace ELNOVAN.UI.Shell.Dialogs
{
    public partial class AcceptAgbDialog : Telerik.Windows.Controls.RadWindow
    {
        public AcceptAgbDialog()
        {
            this.InitializeComponent();
        }
    }
}

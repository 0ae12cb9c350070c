namespace ELNOVAN.UI.Shell.Dialogs
{

    public partial class CreateNewUserDialog : Telerik.Windows.Controls.RadWindow
    {
        public CreateNewUserDialog()
        {
            this.InitializeComponent();
        }
    }
}

namespace ELNOVAN.UI.Shell.Dialogs
{

    public partial class CreateNewUserDialog : Telerik.Windows.Controls.RadWindow
    {
        public CreateNewUserDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// RadPasswordBox.Password takes no binding, so a typed data pool password is handed to the
        /// view model here; untouched, the stored one stays.
        /// </summary>
        private void OnDataPoolPasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.DataContext is ELNOVAN.UI.Management.ViewModels.Users.EditDialogUserViewModel viewModel)
            {
                viewModel.DataPoolPassword = ((Telerik.Windows.Controls.RadPasswordBox)sender).Password;
            }
        }
    }
}

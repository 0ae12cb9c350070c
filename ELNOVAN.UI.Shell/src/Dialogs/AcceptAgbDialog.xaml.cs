namespace ELNOVAN.UI.Shell.Dialogs
{
    public partial class AcceptAgbDialog : Telerik.Windows.Controls.RadWindow
    {
        public AcceptAgbDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Accepting closes the dialog with true; declining (Ablehnen, Esc or closing) leaves it false.
        /// </summary>
        private void OnAcceptClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}

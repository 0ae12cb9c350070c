/*
 * Hosts the TAN entry dialog. When loaded inside a Window, it gives that window a taskbar entry,
 * the header as title, screen centring and the application icon, then focuses the TAN field.
 */
namespace ELNOVAN.UI.Shell.Dialogs
{

    public partial class TanLoginDialog : Telerik.Windows.Controls.RadWindow
    {
        public TanLoginDialog()
        {
            this.InitializeComponent();
        }

        private void RadWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Parent is System.Windows.Window)
            {
                System.Windows.Window window = this.Parent as System.Windows.Window;
                window.ShowInTaskbar = true;
                window.Title = this.Header.ToString();
                window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                window.Icon = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Resources/MainWindowIcon.ico"));
            }

            this.tanNumber.Focus();
        }
    }
}

/*
 * Fills the login dialog's fields from the stored settings and exposes them as bindable
 * properties; the LoginCommand gets this view model and the management service to act on.
 */
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Shell.Commands;
using ELNOVAN.UI.Shell.Properties;

namespace ELNOVAN.UI.Shell.ViewModels
{
    /// <summary>
    /// The login dialog's state. It starts with the user name and password that LoginCommand
    /// remembered in the application settings.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        private string username;
        private string password;
        private bool savePassword;
        private bool isBusy;

        public LoginViewModel(IManagement management)
        {
            Username = Settings.Default.UserName;
            // DecryptText gives an empty text for an empty stored value or one encrypted by
            // another Windows user, so the field then starts blank.
            Password = CryptoHelper.DecryptText(Settings.Default.Password);
            // Judged on the stored encrypted value, so a password that fails to decrypt still
            // leaves the box checked.
            SavePassword = !string.IsNullOrEmpty(Settings.Default.Password);
            LoginCommand = new LoginCommand(this, management);
        }

        public string Username
        {
            get { return username; }
            set { Set(ref username, value); }
        }

        public string Password
        {
            get { return password; }
            set { Set(ref password, value); }
        }

        public bool SavePassword
        {
            get { return savePassword; }
            set { Set(ref savePassword, value); }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { Set(ref isBusy, value); }
        }

        public LoginCommand LoginCommand { get; private set; }
    }
}

using System.Threading.Tasks;

using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Shell.ViewModels
{
    /// <summary>
    /// The welcome page; the dialog loads its PDF itself, and Next stores whether the user wants to
    /// see it at the next start.
    /// </summary>
    public class ShowWelcomeDialogViewModel : BaseViewModel
    {
        private readonly User user;
        private readonly IManagement management;
        private bool showWelcomeScreenAgain = true;

        public ShowWelcomeDialogViewModel(User user, IManagement management)
        {
            this.user = user;
            this.management = management;
        }

        public bool ShowWelcomeScreenAgain
        {
            get { return showWelcomeScreenAgain; }
            set { Set(ref showWelcomeScreenAgain, value); }
        }

        public async Task NextAsync()
        {
            user.ShowWelcomeScreenAgain = ShowWelcomeScreenAgain;
            await Task.Run(() => management.SaveUser(user, SecurityUserCache.Current));
        }
    }
}

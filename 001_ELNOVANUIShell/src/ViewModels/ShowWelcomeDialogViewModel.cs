using System.Threading.Tasks;

using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Shell.ViewModels
{
    /// <summary>
    /// The welcome page; the dialog loads its PDF itself, and Next has nothing to store before the
    /// dialog closes.
    /// </summary>
    public class ShowWelcomeDialogViewModel : BaseViewModel
    {
        public Task NextAsync()
        {
            return Task.CompletedTask;
        }
    }
}

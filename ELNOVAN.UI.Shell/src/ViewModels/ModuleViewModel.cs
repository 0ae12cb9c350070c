using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Shell.Commands;

namespace ELNOVAN.UI.Shell.ViewModels
{
    /// <summary>
    /// One entry of the shell's module list: the module and the command that switches to it.
    /// </summary>
    public class ModuleViewModel : BaseViewModel
    {
        public ModuleViewModel(MainWindowViewModel mainWindowViewModel, IModule module)
        {
            Module = module;
            ShowModuleViewCommand = new ShowModuleViewCommand(mainWindowViewModel, this);
        }

        public IModule Module { get; private set; }

        public ShowModuleViewCommand ShowModuleViewCommand { get; private set; }
    }
}

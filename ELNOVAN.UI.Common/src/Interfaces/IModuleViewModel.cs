using System.Collections.ObjectModel;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.Interfaces
{
    /// <summary>
    /// The main view model of a module; its views fill the module menu.
    /// </summary>
    public interface IModuleViewModel
    {
        ObservableCollection<MenuViewModel> Menu { get; }
    }
}

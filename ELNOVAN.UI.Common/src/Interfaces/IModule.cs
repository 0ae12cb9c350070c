using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.Interfaces
{
    /// <summary>
    /// A module the shell lists and switches to: its title, colour and image, its main view and menu,
    /// the view model behind them, and the activation hooks.
    /// </summary>
    public interface IModule
    {
        string ModuleTitle { get; }
        Brush ModuleTitleColor { get; }
        AppIdentification ModuleID { get; }
        UserControl MainUserControl { get; }
        BaseViewModel MainViewModel { get; }
        UserControl MenuUserControl { get; }
        BitmapSource ModuleImage { get; }
        Task ActivateAsync();
        Task DeactivateAsync();
    }
}

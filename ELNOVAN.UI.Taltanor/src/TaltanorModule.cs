using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Taltanor.View;
using ELNOVAN.UI.Taltanor.View.Menu;
using ELNOVAN.UI.Taltanor.ViewModels;
using Unity.Lifetime;

namespace ELNOVAN.UI.Taltanor
{
    /// <summary>
    /// The Taltanor module: one TaltanorViewModel shared by the main view, the menu and the
    /// activation calls for the whole life of the module.
    /// </summary>
    public class TaltanorModule : IModule
    {
        private readonly TaltanorViewModel viewModel;

        public TaltanorModule(UnityContainer container)
        {
            this.viewModel = new TaltanorViewModel(container);
        }

        /// <summary>
        /// Registers the module in the shell's container; the shell builds its module list from
        /// every registered IModule after the login.
        /// </summary>
        public static void RegisterModule(UnityContainer container)
        {
            container.RegisterFactory<IModule>(nameof(TaltanorModule), c => new TaltanorModule(container), new ContainerControlledLifetimeManager());
        }

        public string ModuleTitle => TaltanorLocalization.TaltanorModuleTitle;

        public Brush ModuleTitleColor => new SolidColorBrush(Colors.SteelBlue);

        public AppIdentification ModuleID => AppIdentification.AppTaltanor;

        /// <summary>
        /// Each read builds a new view and resets the view type to None, which deactivates the
        /// screen that was open before.
        /// </summary>
        public UserControl MainUserControl
        {
            get
            {
                this.viewModel.TaltanorViewType = TaltanorViewType.None;
                return new TaltanorView { DataContext = this.viewModel };
            }
        }

        public BaseViewModel MainViewModel => this.viewModel;

        public UserControl MenuUserControl => new TaltanorMenu { DataContext = this.viewModel };

        public BitmapSource ModuleImage => ImageHelper.ConvertToBitmapSource(TaltanorLocalization.Taltanor);

        public async Task ActivateAsync()
        {
            this.viewModel.Activated();
        }

        public async Task DeactivateAsync()
        {
            this.viewModel.Deactivated();
            this.viewModel.TaltanorViewType = TaltanorViewType.None;
        }
    }
}

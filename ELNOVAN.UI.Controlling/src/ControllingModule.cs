/*
 * Plugs the Controlling area into the shell as an IModule. RegisterModule adds a named factory
 * with a container-controlled lifetime, so repeated resolves return one module instance. That
 * instance owns a single ControllingViewModel built from the container. MainUserControl and
 * MenuUserControl create new controls on every read, but each is bound to that same view model, so
 * the main view and the menu share state. ActivateAsync and DeactivateAsync pass activation and
 * deactivation on to the view model and log the current mandant and user before and after.
 */
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Controlling.Localization;
using ELNOVAN.UI.Controlling.ViewModels;
using ELNOVAN.UI.Controlling.Views;
using ELNOVAN.UI.Controlling.Views.Menu;
using log4net;
using Microsoft.Practices.Unity;
using Unity.Lifetime;
using static System.Reflection.MethodBase;

namespace ELNOVAN.UI.Controlling
{
    public class ControllingModule : IModule
    {
        private static readonly ILog log = LogManager.GetLogger(GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The only view model of this module, created once in the constructor and bound to every
        /// main view and menu the module hands out.
        /// </summary>
        private ControllingViewModel viewModel;

        public ControllingModule(UnityContainer container)
        {
            this.viewModel = new ControllingViewModel(container);
        }

        /// <summary>
        /// Registers the module in the shell's container; the shell builds its module list from
        /// every registered IModule after the login.
        /// </summary>
        public static void RegisterModule(UnityContainer container)
        {
            // ContainerControlledLifetimeManager keeps the first instance the factory creates, so
            // later resolves under this name return the same module and view model.
            container.RegisterFactory<IModule>(nameof(ControllingModule), c => new ControllingModule(container), new ContainerControlledLifetimeManager());
        }

        public string ModuleTitle => ControllingLocalization.ControllingModuleTitle;

        /// <summary>
        /// A new, fully opaque brush is built on every read.
        /// </summary>
        public Brush ModuleTitleColor => new SolidColorBrush(new Color { A = 255, R = 0, G = 181, B = 100 });

        public AppIdentification ModuleID => AppIdentification.Controlling;

        public UserControl MainUserControl
        {
            get
            {
                ControllingView view = new ControllingView();

                // Resetting ViewType before binding makes each freshly built view start in the
                // None state rather than in the view type left from earlier use.
                this.viewModel.ViewType = ControllingViewType.None;
                view.DataContext = this.viewModel;

                return view;
            }
        }

        public BaseViewModel MainViewModel => this.viewModel;

        /// <summary>
        /// Binding to the shared view model means menu actions change the state that the main view
        /// shows.
        /// </summary>
        public UserControl MenuUserControl => new ControllingMenu
        {
            DataContext = this.viewModel
        };

        public BitmapSource ModuleImage => ImageHelper.ConvertToBitmapSource(ControllingLocalization.Controlling);

        public async Task ActivateAsync()
        {
            if (this.viewModel != null)
            {
                // The null-conditional reads keep logging from throwing when no user is cached;
                // the values then print empty.
                log.Debug($"Start activating the taltanor module. MandantId: {SecurityUserCache.Current?.CurrentMandantID}, UserName: {SecurityUserCache.Current?.UserName}");
                this.viewModel.Activated();
                log.Debug($"Finished activating the taltanor module. MandantId: {SecurityUserCache.Current?.CurrentMandantID}, UserName: {SecurityUserCache.Current?.UserName}");
            }
        }

        public async Task DeactivateAsync()
        {
            if (this.viewModel != null)
            {
                log.Debug($"Start deactivating the taltanor module. MandantId: {SecurityUserCache.Current?.CurrentMandantID}, UserName: {SecurityUserCache.Current?.UserName}");

                this.viewModel.Deactivated();
                // ViewType is reset after Deactivated, matching the None state that
                // MainUserControl sets for a new view.
                this.viewModel.ViewType = ControllingViewType.None;

                log.Debug($"Finished deactivating the taltanor module. MandantId: {SecurityUserCache.Current?.CurrentMandantID}, UserName: {SecurityUserCache.Current?.UserName}");
            }
        }
    }
}

using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.Views;
using ELNOVAN.UI.Management.Views.Menu;

namespace ELNOVAN.UI.Management
{
    /// <summary>
    /// Module entry point of the administration area. RegisterModule keeps the shell's container and
    /// registers the module in it; the view model is built on first use, after the login, because
    /// its side menu reads the roles of the logged-in user.
    /// </summary>
    public class ManagementModule : IModule
    {
        private static UnityContainer registeredContainer;

        private readonly UnityContainer container;
        private ManagementViewModel viewModel;

        public ManagementModule()
            : this(registeredContainer)
        {
        }

        public ManagementModule(UnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Keeps the container for the parameterless constructor and registers the module under its
        /// name, so the shell finds it among the registered IModule instances.
        /// </summary>
        public static void RegisterModule(UnityContainer container)
        {
            registeredContainer = container;
            container.RegisterInstance<IModule>(nameof(ManagementModule), new ManagementModule(container));
        }

        /// <summary>
        /// Hands out a service registered in the module's container, or null when none is.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return container != null && container.IsRegistered(serviceType) ? container.Resolve(serviceType) : null;
        }

        public string ModuleTitle
        {
            get { return ManagementLocalization.ManagementModuleTitle; }
        }

        public Brush ModuleTitleColor
        {
            get { return new SolidColorBrush(Colors.LightSteelBlue); }
        }

        public AppIdentification ModuleID
        {
            get { return AppIdentification.AppManagement; }
        }

        public UserControl MainUserControl
        {
            get { return new ManagementView { DataContext = ViewModel }; }
        }

        public BaseViewModel MainViewModel
        {
            get { return ViewModel; }
        }

        public UserControl MenuUserControl
        {
            get { return new ManagementMenu { DataContext = ViewModel }; }
        }

        public BitmapSource ModuleImage
        {
            get { return ImageHelper.ConvertToBitmapSource(ManagementLocalization.Management); }
        }

        private ManagementViewModel ViewModel
        {
            get { return viewModel ?? (viewModel = new ManagementViewModel(container)); }
        }

        /// <summary>
        /// Passing through None makes the start view a new value, so re-entering the module reloads
        /// the client list.
        /// </summary>
        public async Task ActivateAsync()
        {
            ViewModel.MainView = MainViewType.None;
            ViewModel.MainView = MainViewType.MandantOverviewList;
        }

        public async Task DeactivateAsync()
        {
            if (viewModel != null)
            {
                viewModel.MainView = MainViewType.None;
            }
        }
    }
}

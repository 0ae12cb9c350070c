/*
 * Plugs the Betriebsdaten area into the shell as an IModule. The constructor creates one
 * BetriebsdatenViewModel from the container, and it backs both the main view and the menu. Each
 * read of MainUserControl or MenuUserControl builds a new control bound to that same view model.
 * Reading the menu or calling ActivateAsync resets the view type to None first.
 */
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.Views;
using ELNOVAN.UI.Betriebsdaten.Views.Menu;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using Microsoft.Practices.Unity;
using Unity.Lifetime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten
{
    public class BetriebsdatenModule : IModule
    {
        #region Members

        /// <summary>
        /// Single view model handed to every control this module creates, so each view built later
        /// sees the same state.
        /// </summary>
        private BetriebsdatenViewModel _viewModel;

        #endregion

        #region Constructor

        public BetriebsdatenModule(UnityContainer container)
        {
            _viewModel = new BetriebsdatenViewModel(container);
        }

        #endregion

        /// <summary>
        /// Registers the module in the shell's container; the shell builds its module list from
        /// every registered IModule after the login.
        /// </summary>
        public static void RegisterModule(UnityContainer container)
        {
            // ContainerControlledLifetimeManager makes the container keep the first module the
            // factory builds and return it on later resolves, so the view model is created once
            // per container.
            container.RegisterFactory<IModule>(nameof(BetriebsdatenModule), c => new BetriebsdatenModule(container), new ContainerControlledLifetimeManager());
        }

        #region Properties

        public string ModuleTitle { get { return BetriebsdatenLocalization.BetriebsdatenModuleTitle; } }

        /// <summary>
        /// A new brush with the fixed RGB (178, 172, 210) is returned on each read.
        /// </summary>
        public Brush ModuleTitleColor { get { return new SolidColorBrush(Color.FromRgb(178, 172, 210)); } }

        public ELNOVAN.Common.Enums.AppIdentification ModuleID { get { return ELNOVAN.Common.Enums.AppIdentification.Betriebsdaten; } }

        public UserControl MainUserControl
        {
            get
            {
                // A new view is created on each read; only the DataContext is shared.
                return new BetriebsdatenView() { DataContext = _viewModel };
            }
        }

        public ELNOVAN.UI.Common.ViewModels.BaseViewModel MainViewModel { get { return _viewModel; } }

        public UserControl MenuUserControl
        {
            get
            {
                BetriebsdatenMenu userControl = new BetriebsdatenMenu();

                // Hauptmenü dargestellt
                _viewModel.BetriebsdatenViewType = BetriebsdatenViewType.None;

                // The view type is already reset when the DataContext is assigned, so the menu
                // binds to a view model in its main-menu state.
                userControl.DataContext = _viewModel;
                return userControl;
            }
        }

        public BitmapSource ModuleImage
        {
            get 
            {
                return ImageHelper.ConvertToBitmapSource(BetriebsdatenLocalization.Betriebsdaten);
            }
        }

        #endregion

        #region Public Methods

        public async Task ActivateAsync()
        {
            // Hauptmenü dargestellt
            _viewModel.BetriebsdatenViewType = BetriebsdatenViewType.None;
            // Activated() runs after the reset, so the view model is notified with the main menu
            // already selected.
            _viewModel.Activated();
        }

        public async Task DeactivateAsync()
        {
        }
        #endregion
    }
}

/*
 * Plugs the banking feature into the shell as an IModule. One BankingViewModel, built in the
 * constructor, is shared as DataContext by the main view and the menu view, which are rebuilt on
 * each property read. Registration gives the container a single module instance. Activation resets
 * the view model to its start view and generates a QR code.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.Views;
using ELNOVAN.UI.Banking.Views.Menu;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using Microsoft.Practices.Unity;
using Unity.Lifetime;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ELNOVAN.UI.Banking
{
    public class BankingModule : IModule
    {
        private BankingViewModel _viewModel;

        public BankingModule(UnityContainer container)
        {
            // Created once per module instance, so every view handed out later shares this state.
            _viewModel = new BankingViewModel(container);
        }

        /// <summary>
        /// Registers the module in the shell's container; the shell builds its module list from
        /// every registered IModule after the login.
        /// </summary>
        public static void RegisterModule(UnityContainer container)
        {
            // The factory ignores the resolving container c and uses the captured one;
            // ContainerControlledLifetimeManager keeps one module, and hence one view model, per
            // container.
            container.RegisterFactory<IModule>(nameof(BankingModule), c => new BankingModule(container), new ContainerControlledLifetimeManager());
        }

        public string ModuleTitle
        {
            get { return BankingLocalization.BankingModuleTitle; }
        }

        public Brush ModuleTitleColor
        {
            get { return new SolidColorBrush(Colors.LightPink); }
        }

        public AppIdentification ModuleID
        {
            get { return AppIdentification.ELNOVANBanking; }
        }

        public UserControl MainUserControl
        {
            get
            {
                // Each read returns a fresh view bound to the same view model, so the view model's
                // state outlives any one view.
                return new BankingView()
                {
                    DataContext = _viewModel
                };
            }
        }

        public BaseViewModel MainViewModel
        {
            get { return _viewModel; }
        }

        public UserControl MenuUserControl
        {
            get
            {
                return new BankingMenu()
                {
                    DataContext = _viewModel
                };
            }
        }

        public BitmapSource ModuleImage
        {
            get
            {
                return ImageHelper.ConvertToBitmapSource(BankingLocalization.Banking);
            }
        }

        public async Task ActivateAsync()
        {
            if (_viewModel != null)
            {
                // Setting None first means the following assignment always differs from the
                // current value, even when Belegleser was already shown.
                _viewModel.BankingViewType = BankingViewType.None;
                //hier Startview festlegen
                _viewModel.BankingViewType = BankingViewType.Belegleser;
                _viewModel.GenerateQrCode();
            }
        }

        /// <summary>
        /// Deactivation does no work and leaves the view model's state as it is.
        /// </summary>
        public async Task DeactivateAsync()
        {}
    }
}

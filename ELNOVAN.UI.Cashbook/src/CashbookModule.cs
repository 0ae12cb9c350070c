/*
 * The shell's entry point for the cash book module. The registered factory builds one module, and
 * that module's single CashbookViewModel backs every main view and menu it hands out. Each read of
 * MainUserControl resets the view type to None and returns a new CashbookView. ActivateAsync and
 * DeactivateAsync pass through to the view model's Activated and Deactivated, and deactivating
 * also resets the view type.
 */
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Cashbook.Views;
using ELNOVAN.UI.Cashbook.Views.Menu;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using Unity.Lifetime;

namespace ELNOVAN.UI.Cashbook
{
    /// <summary>
    /// The cash book module: one view model shared by the main view and the menu for the module's
    /// life.
    /// </summary>
    public class CashbookModule : IModule
    {
        private readonly CashbookViewModel viewModel;

        public CashbookModule(UnityContainer container)
        {
            this.viewModel = new CashbookViewModel(container);
        }

        /// <summary>
        /// Registers the module in the shell's container; the shell builds its module list from
        /// every registered IModule after the login.
        /// </summary>
        public static void RegisterModule(UnityContainer container)
        {
            // ContainerControlledLifetimeManager keeps the first instance, so every resolve of
            // this name returns the same module and therefore the same view model.
            container.RegisterFactory<IModule>(nameof(CashbookModule), c => new CashbookModule(container), new ContainerControlledLifetimeManager());
        }

        public string ModuleTitle => CashbookLocalization.CashbookModuleTitle;

        public Brush ModuleTitleColor => new SolidColorBrush(Colors.SteelBlue);

        public AppIdentification ModuleID => AppIdentification.AppCash;

        public UserControl MainUserControl
        {
            get
            {
                // The reset comes before the view is built, so a newly shown main view starts on
                // the None screen instead of the screen that was open last.
                this.viewModel.CashbookViewType = CashbookViewType.None;
                return new CashbookView { DataContext = this.viewModel };
            }
        }

        public BaseViewModel MainViewModel => this.viewModel;

        /// <summary>
        /// Each read builds a new menu, but it is bound to the same view model as the main view, so
        /// both show one state.
        /// </summary>
        public UserControl MenuUserControl => new CashbookMenu { DataContext = this.viewModel };

        public BitmapSource ModuleImage => ImageHelper.ConvertToBitmapSource(CashbookLocalization.Cashbook);

        public Task ActivateAsync()
        {
            this.viewModel.Activated();
            return Task.CompletedTask;
        }

        public Task DeactivateAsync()
        {
            // Deactivated runs before the view type is reset, so it still sees the screen that was
            // open.
            this.viewModel.Deactivated();
            this.viewModel.CashbookViewType = CashbookViewType.None;
            return Task.CompletedTask;
        }
    }
}

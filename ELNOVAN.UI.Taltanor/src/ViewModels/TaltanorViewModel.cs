/*
 * Acts as the module's top-level view model. It creates the import, Umkontierungsschema and
 * Einstellungen child view models, fills the side menu with one entry for each of them, and
 * switches between them through TaltanorViewType. A change of TaltanorViewType is handled in two
 * steps: the old child is deactivated on PropertyChanging, and the new one is activated and the
 * menu selection updated on PropertyChanged. IsBusy and BusyContentName are copied to a
 * busy-content view model resolved from the Unity container.
 */
using Microsoft.Practices.Unity;
using System.Collections.ObjectModel;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Common.Interfaces;
using System.ComponentModel;
using System.Collections.Generic;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Taltanor.Model;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Taltanor.ViewModels.Menu;
using ELNOVAN.UI.Taltanor.ViewModels.ImportTaltanorFile;
using ELNOVAN.UI.Taltanor.ViewModels.Umkontierungsschema;
using ELNOVAN.UI.Taltanor.ViewModels.Einstellungen;


namespace ELNOVAN.UI.Taltanor.ViewModels
{
    public class TaltanorViewModel : BaseViewModel, IModuleViewModel, IBusyContentViewModelBase
    {
        #region Members

        /// <summary>
        /// Resolved once in the constructor; OnPropertyChanged forwards busy changes only while
        /// this field is non-null.
        /// </summary>
        private readonly IBusyContentViewModel busyContentViewModel;
        private bool isBusy;
        private string busyContentName;
        private readonly ObservableCollection<MenuViewModel> _menu = new ObservableCollection<MenuViewModel>();

        private SideMenuViewModel sideMenuViewModel;
        private TaltanorViewType taltanorViewType;
        private ImportTaltanorFileViewModel importTaltanorFileViewModel;
        private UmkontierungsschemaViewModel umkontierungsschemaViewModel;
        private EinstellungenViewModel einstellungenViewModel;

        private bool couldDeactivateLastView = true;


        #endregion

        #region Konstruktor

        /// <summary>
        /// The property-change handlers are attached only after the child view models are assigned.
        /// InitMenu runs last because it adds items to SideMenuViewModel, which must already exist.
        /// </summary>
        public TaltanorViewModel(UnityContainer container)
        {
            busyContentViewModel = container.Resolve<IBusyContentViewModel>();

            SideMenuViewModel = new SideMenuViewModel();
            ImportTaltanorFileViewModel = new ImportTaltanorFileViewModel(this);
            UmkontierungsschemaViewModel = new UmkontierungsschemaViewModel(this);
            EinstellungenViewModel = new EinstellungenViewModel(this);

            PropertyChanging += OnPropertyChanging;
            PropertyChanged += OnPropertyChanged;

            InitMenu();
        }


        #endregion

        #region IBusyContentViewModel

        public bool IsBusy
        {
            get { return isBusy; }
            // The value reaches the shared busy view model through OnPropertyChanged, which copies
            // it to busyContentViewModel.
            set { Set(() => IsBusy, ref isBusy, value); }
        }

        public string BusyContentName
        {
            get { return busyContentName; }
            set { Set(() => BusyContentName, ref busyContentName, value); }
        }

        #endregion

        #region Menu

        public ObservableCollection<MenuViewModel> Menu
        {
            get { return _menu; }
        }


        public SideMenuViewModel SideMenuViewModel
        {
            get => sideMenuViewModel;
            set => Set(() => SideMenuViewModel, ref sideMenuViewModel, value);
        }

        public TaltanorViewType TaltanorViewType
        {
            get => taltanorViewType;
            // Changing this property drives view switching: OnPropertyChanging deactivates the
            // view model for the old value, and OnPropertyChanged activates the one for the new
            // value and reselects the side menu.
            set => Set(() => TaltanorViewType, ref taltanorViewType, value);
        }

        public ImportTaltanorFileViewModel ImportTaltanorFileViewModel
        {
            get => importTaltanorFileViewModel;
            set => Set(() => ImportTaltanorFileViewModel, ref importTaltanorFileViewModel, value);
        }

        public UmkontierungsschemaViewModel UmkontierungsschemaViewModel
        {
            get => umkontierungsschemaViewModel;
            private set => Set(() => UmkontierungsschemaViewModel, ref umkontierungsschemaViewModel, value);
        }

        public EinstellungenViewModel EinstellungenViewModel
        {
            get => einstellungenViewModel;
            private set => Set(() => EinstellungenViewModel, ref einstellungenViewModel, value);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Menu order follows the Add order: import, Umkontierungsschema, Einstellungen. Each item
        /// carries its TaltanorViewType, which SelectCurrentMenuItem later compares with the
        /// current one.
        /// </summary>
        private void InitMenu()
        {
            TaltanorSideMenuItem importTaltanorFile = new TaltanorSideMenuItem(this, TaltanorLocalization.ImportTaltanorFile, TaltanorViewType.ImportTaltanorFile);
            SideMenuViewModel.SideMenuItems.Add(importTaltanorFile);

            TaltanorSideMenuItem umkontierung = new TaltanorSideMenuItem(this, TaltanorLocalization.Umkontierungsschema, TaltanorViewType.Umkontierungsschema);
            SideMenuViewModel.SideMenuItems.Add(umkontierung);

            TaltanorSideMenuItem settings = new TaltanorSideMenuItem(this, TaltanorLocalization.Einstellungen, TaltanorViewType.Einstellungen);
            SideMenuViewModel.SideMenuItems.Add(settings);
        }

        /// <summary>
        /// PropertyChanging fires while TaltanorViewType still holds the old value, so GetViewModel
        /// returns the view being left and that one is deactivated.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == BindableBase.GetPropertyName(() => TaltanorViewType))
            {
                var vm = GetViewModel();
                vm?.Deactivated();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each busy property is handled separately, so setting IsBusy alone forwards only
            // IsBusy and leaves BusyContentName on the shared view model unchanged.
            if (e.PropertyName == BindableBase.GetPropertyName(() => IsBusy) && busyContentViewModel != null)
            {
                busyContentViewModel.IsBusy = IsBusy;
            }

            if (e.PropertyName == BindableBase.GetPropertyName(() => BusyContentName) && busyContentViewModel != null)
            {
                busyContentViewModel.BusyContentName = BusyContentName;
            }

            // GetViewModel now sees the new value, so the view being entered is activated. For
            // example, switching from Umkontierungsschema to Einstellungen deactivates
            // UmkontierungsschemaViewModel in OnPropertyChanging and activates
            // EinstellungenViewModel here.
            if (e.PropertyName == BindableBase.GetPropertyName(() => TaltanorViewType))
            {
                var vm = GetViewModel();
                vm?.Activated();

                SelectCurrentMenuItem(SideMenuViewModel.SideMenuItems);
            }
        }

        /// <summary>
        /// Maps the current TaltanorViewType to its child view model. Any other value yields null,
        /// which the ?. calls turn into no activation or deactivation.
        /// </summary>
        private BaseViewModel GetViewModel()
        {
            switch (TaltanorViewType)
            {
                case TaltanorViewType.ImportTaltanorFile:
                    return ImportTaltanorFileViewModel;
                case TaltanorViewType.Umkontierungsschema:
                    return UmkontierungsschemaViewModel;
                case TaltanorViewType.Einstellungen:
                    return EinstellungenViewModel;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Selects only the item whose view type matches and clears every other item, including
        /// items that are not TaltanorSideMenuItem. It also recurses into sub-items, so a match at
        /// any depth becomes the current action name.
        /// </summary>
        private void SelectCurrentMenuItem(IEnumerable<SideMenuItemBase> taltanorSideMenuItems)
        {
            foreach (var menuItem in taltanorSideMenuItems)
            {
                var item = menuItem as TaltanorSideMenuItem;
                if (item != null && item.TaltanorViewType == TaltanorViewType)
                {
                    item.IsSelected = true;

                    // If several items match at different depths, the one visited last sets
                    // CurrentActionName. The walk handles each item before its sub-items and then
                    // moves on to the next sibling.
                    SecurityUserCache.Current.CurrentActionName = item.Name;
                }
                else
                {
                    menuItem.IsSelected = false;
                }

                // The recursion runs for every item, selected or not, so nested items are also
                // selected or cleared.
                if (menuItem.SubItems.Count > 0)
                {
                    SelectCurrentMenuItem(menuItem.SubItems);
                }
            }
        }
        #endregion

    }
}

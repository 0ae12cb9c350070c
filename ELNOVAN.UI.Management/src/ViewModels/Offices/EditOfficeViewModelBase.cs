/*
 * Holds the shared state and lifecycle for the office create and edit screens. Activated builds
 * the Save and Cancel menu, refills the WinBiz inventory booking method list from the enum,
 * creates the command that picks the AT-Shared file and subscribes to its own PropertyChanged.
 * Deactivated clears the selection and unsubscribes. While subscribed, choosing a booking method
 * writes its integer value into EditOffice, so derived classes set EditOffice before they set the
 * selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands;
using ELNOVAN.UI.Management.Commands.Offices;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;
using log4net;
using Telerik.Windows.Controls.Data.PropertyGrid;

namespace ELNOVAN.UI.Management.ViewModels.Offices
{
    public abstract class EditOfficeViewModelBase : ManagementViewModelBase
    {
        private WinBizInventoryBookingMethod? selectedWinBizInventoryBookingMethod;

        private Office editOffice;

        /// <summary>
        /// The collection is readonly and filled in place, so bindings to it stay attached across
        /// activations.
        /// </summary>
        private readonly ObservableCollection<WinBizInventoryBookingMethod> allWinBizInventoryBookingMethods = new ObservableCollection<WinBizInventoryBookingMethod>();

        public ObservableCollection<WinBizInventoryBookingMethod> AllWinBizInventoryBookingMethods
        {
            get
            {
                return this.allWinBizInventoryBookingMethods;
            }
        }

        public EditOfficeViewModelBase(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        public WinBizInventoryBookingMethod? SelectedWinBizInventoryBookingMethod
        {
            get
            {
                return this.selectedWinBizInventoryBookingMethod;
            }
            set
            {
                this.Set(ref this.selectedWinBizInventoryBookingMethod, value);
            }
        }

        public Office EditOffice
        {
            get { return this.editOffice; }
            set { this.Set(() => this.EditOffice, ref this.editOffice, value); }
        }

        /// <summary>
        /// Returns false when there is no current security user; otherwise only users passing the
        /// Administrator role check may edit the number. CanEditOfficePrefix uses the same rule.
        /// </summary>
        public bool CanEditOfficeNumber
        {
            get
            {
                return SecurityUserCache.Current != null && SecurityUserCache.Current.CheckAccess(Role.Administrator);
            }
        }

        public bool CanEditOfficePrefix
        {
            get
            {
                return SecurityUserCache.Current != null && SecurityUserCache.Current.CheckAccess(Role.Administrator);
            }
        }

        private ICommand selectAteSharedCommand;

        public ICommand SelectAteSharedCommand
        {
            get
            {
                return this.selectAteSharedCommand;
            }
            private set
            {
                this.Set(ref this.selectAteSharedCommand, value);
            }
        }

        public override void Activated()
        {
            base.Activated();

            ManagementViewModel.Menu.Clear();
            // The menu belongs to ManagementViewModel and is reused by other views, so it is
            // cleared first. Save passes this view model to SaveOfficeCommand, and Cancel switches
            // back to the offices overview list.
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Save, new SaveOfficeCommand(this)) {Tag = CommonLocalization.Save});
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Cancel, new SwitchManagementViewCommand(ManagementViewModel, MainViewType.OfficesOverviewList)));

            // The list is cleared before refilling so repeated activations do not duplicate
            // entries; entries come in the order Enum.GetValues returns, by underlying value.
            AllWinBizInventoryBookingMethods.Clear();
            foreach (var winBizInventoryBookingMethod in (WinBizInventoryBookingMethod[])Enum.GetValues(typeof(WinBizInventoryBookingMethod)))
            {
                this.AllWinBizInventoryBookingMethods.Add(winBizInventoryBookingMethod);
            }

            SelectAteSharedCommand = new RelayCommand(p =>
            {
                try
                {
                    // The filter index comes from a localized string; if it does not parse,
                    // int.Parse throws and the catch below only logs a warning, as it does for any
                    // dialog or EditOffice failure.
                    string path = DialogService.Current.OpenFileDialog(ManagementLocalization.AteSharedTitle, ManagementLocalization.AteSharedFileNameSchema, ManagementLocalization.AteSharedDefaultExt, ManagementLocalization.AteSharedPathFilter, int.Parse(ManagementLocalization.AteSharedPathFilterIndex));
                    // A null or empty result leaves the current AteShared value unchanged.
                    if (!string.IsNullOrEmpty(path))
                    {
                        EditOffice.AteShared = path;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn("Exception occured while selecting AT-Shared-path. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                }
            });

            // The handler is removed again in Deactivated, so repeated activations keep a single
            // handler.
            this.PropertyChanged += this.OnPropertyChanged;
        }

        public override void Deactivated()
        {
            base.Deactivated();

            // This runs while the handler is still attached; the handler skips null selections, so
            // EditOffice keeps its booking method.
            this.SelectedWinBizInventoryBookingMethod = null;

            this.PropertyChanged -= this.OnPropertyChanged;

        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property is matched by its literal name, so renaming it without updating this
            // string silently stops the write-back.
            if (e.PropertyName == "SelectedWinBizInventoryBookingMethod")
            {
                if (this.SelectedWinBizInventoryBookingMethod.HasValue)
                {
                    // The enum is stored as its integer value; EditOfficeViewModel reverses this
                    // by casting each enum entry to int when it loads an office.
                    this.EditOffice.WinBizInventoryBookingMethod = (int)this.SelectedWinBizInventoryBookingMethod.Value;
                }
            }
        }

        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection when the type
        /// initializes.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ICommand importUmkontierungsschemaCommand;
    }
}

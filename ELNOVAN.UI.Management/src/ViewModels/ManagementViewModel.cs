/*
 * Acts as the root view model of the management area: it builds one child view model per screen,
 * each given a reference to this instance, and exposes them as properties for binding. MainView
 * selects the screen; its PropertyChanging handler deactivates the view model of the outgoing
 * screen and its PropertyChanged handler activates the incoming one, both found through
 * GetViewModel. IsBusy, Progress and BusyContentName form a busy state that the PropertyChanged
 * handler copies into a busy content view model resolved from the Unity container, while
 * IsMainViewVisible is the inverse of IsBusy.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using ELNOVAN.UI.Management.ViewModels.Menu;
using ELNOVAN.UI.Management.ViewModels.Offices;
using ELNOVAN.UI.Management.ViewModels.Reporting;
using ELNOVAN.UI.Management.ViewModels.UserAlarms;
using ELNOVAN.UI.Management.ViewModels.UserGroups;
using ELNOVAN.UI.Management.ViewModels.Users;
using ELNOVAN.UI.Management.Views.Mandants;
using Microsoft.Practices.Unity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using ELNOVAN.UI.Management.ViewModels.TransitoryPostings;

namespace ELNOVAN.UI.Management.ViewModels
{
    public class ManagementViewModel : BaseViewModel, IBusyContentViewModelBase
    {
        #region private variables
        /// <summary>
        /// Resolved once in the constructor and then only written to, receiving copies of IsBusy,
        /// Progress and BusyContentName; every write is guarded by a null check.
        /// </summary>
        private IBusyContentViewModel busyContentViewModel;

        // MainView
        private MainViewType mainView;

        // SideMenu
        private SideMenuViewModel sideMenuViewModel;

        // Mandant
        private MandantOverviewListViewModel mandantOverviewListViewModel;
        
        // Office
        private OfficesOverviewListViewModel _officesOverviewListViewModel;
        /// <summary>
        /// The create and edit office view models are built once in the constructor and reused, so
        /// switching to their screen calls Activated on this same instance rather than on a fresh
        /// one.
        /// </summary>
        private CreateOfficeViewModel createOfficeViewModel;
        private EditOfficeViewModel editOfficeViewModel;
        
        // Users
        private UsersOverviewListViewModel usersOverviewListViewModel;


        /// <summary>
        /// Readonly so the collection handed out by Menu is the same instance for the whole
        /// lifetime of this object.
        /// </summary>
        private readonly ObservableCollection<MenuViewModel> menu = new ObservableCollection<MenuViewModel>();

        private CreateMandantViewModel createMandantViewModel;
        private EditMandantViewModel editMandantViewModel;
        private NoMandantViewModel noMandantViewModel;
        private EditUserViewModel editUserViewModel;
        private CreateUserViewModel createUserViewModel;
        private OfficesOverviewReportingViewModel officesOverviewReportingViewModel;
        private UsersOverviewReportingViewModel usersOverviewReportingViewModel;
        private MandantsOverviewReportingViewModel mandantsOverviewReportingViewModel;
        private AppsUsagesReportingViewModel appsUsagesReportingViewModel;
        private TreuhandstelleAppsUsageInvoiceReportingViewModel treuhandstelleAppsUsageInvoiceReportingViewModel;
        private ManagementOverviewReportingViewModel managementManagementOverviewReportingViewModel;
        private UserGroupsOverviewViewModel userGroupsOverviewViewModel;
        private CreateUserGroupViewModel createUserGroupViewModel;
        private EditUserGroupViewModel editUserGroupViewModel;
        private UserAlarmsOverviewViewModel userAlarmsOverviewViewModel;
        private CreateUserAlarmViewModel createUserAlarmViewModel;
        private EditUserAlarmViewModel editUserAlarmViewModel;

        /// <summary>
        /// Transitory postings screens, likewise created once in the constructor and reached
        /// through GetViewModel.
        /// </summary>
        private TransitoryPostingsOverviewViewModel transitoryPostingsOverviewViewModel;
        private TransitoryPostingsNewViewModel transitoryPostingsNewViewModel;
        private TransitoryPostingsEditViewModel transitoryPostingsEditViewModel;
        private ExportBuchungRunReportingViewModel exportBuchungRunReportingViewModel;

        /// <summary>
        /// Backs IsBusy and, through it, the computed IsMainViewVisible.
        /// </summary>
        private bool _isBusy;
        private string _busyContentName;
        /// <summary>
        /// Stored as given with no range check here; it is reset to 0 whenever IsBusy changes.
        /// </summary>
        private int _progress;
        #endregion

        #region constructor
        /// <summary>
        /// The container is used only to resolve the busy content view model; every child view
        /// model is created directly with new and receives this instance.
        /// </summary>
        public ManagementViewModel(UnityContainer container)
        {
            busyContentViewModel = container.Resolve<IBusyContentViewModel>();

            // Subscribed before any child is assigned. The child property setters go through Set,
            // but the handlers only react to MainView, IsBusy, BusyContentName and Progress, so
            // these assignments trigger no activation.
            this.PropertyChanged += OnPropertyChanged;
            this.PropertyChanging += OnPropertyChanging;

            SideMenuViewModel = new SideMenuViewModel(this);
            MandantOverviewListViewModel = new MandantOverviewListViewModel(this);
            OfficesOverviewListViewModel = new OfficesOverviewListViewModel(this);
            UsersOverviewListViewModel = new UsersOverviewListViewModel(this);
            CreateOfficeViewModel = new CreateOfficeViewModel(this);
            EditOfficeViewModel = new EditOfficeViewModel(this);
            CreateMandantViewModel = new CreateMandantViewModel(this);
            EditMandantViewModel = new EditMandantViewModel(this);
            // The create and edit user view models each get their own new Management instance
            // rather than sharing one.
            CreateUserViewModel = new CreateUserViewModel(new ELNOVAN.CP.Management.Management(),this);
            EditUserViewModel = new EditUserViewModel(new ELNOVAN.CP.Management.Management(), this);
            NoMandantViewModel = new NoMandantViewModel(this);

            // Reporting view models are created eagerly like the rest, so all of them exist for
            // the lifetime of this object whether or not their screen is ever shown.
            OfficesOverviewReportingViewModel = new OfficesOverviewReportingViewModel(this);
            UsersOverviewReportingViewModel = new UsersOverviewReportingViewModel(this);
            MandantsOverviewReportingViewModel = new MandantsOverviewReportingViewModel(this);
            AppsUsagesReportingViewModel = new AppsUsagesReportingViewModel(this);
            TreuhandstelleAppsUsageInvoiceReportingViewModel = new TreuhandstelleAppsUsageInvoiceReportingViewModel(this);
            ManagementOverviewReportingViewModel = new ManagementOverviewReportingViewModel(this);

            UserGroupsOverviewViewModel = new UserGroupsOverviewViewModel(this);
            CreateUserGroupViewModel = new CreateUserGroupViewModel(this);
            EditUserGroupViewModel = new EditUserGroupViewModel(this);

            UserAlarmsOverviewViewModel = new UserAlarmsOverviewViewModel(this);
            CreateUserAlarmViewModel = new CreateUserAlarmViewModel(this);
            EditUserAlarmViewModel = new EditUserAlarmViewModel(this);

            TransitoryPostingsOverviewViewModel = new TransitoryPostingsOverviewViewModel(this);
            TransitoryPostingsNewViewModel = new TransitoryPostingsNewViewModel(this);
            TransitoryPostingsEditViewModel = new TransitoryPostingsEditViewModel(this);
            ExportBuchungRunReportingViewModel = new ExportBuchungRunReportingViewModel(this);
        }

        #endregion public

        #region public ViewModels

        /// <summary>
        /// Items can be added or removed, but the reference itself cannot be replaced, so bindings
        /// to it stay valid.
        /// </summary>
        public ObservableCollection<MenuViewModel> Menu
        {
            get { return menu; }
        }

        /// <summary>
        /// Assigning this drives both handlers below. For example, going from MandantOverviewList
        /// to EditOfficeView calls MandantOverviewListViewModel.Deactivated during PropertyChanging
        /// and then EditOfficeViewModel.Activated during PropertyChanged.
        /// </summary>
        public MainViewType MainView
        {
            get
            {
                return mainView;
            }
            set
            {
                Set(() => MainView, ref mainView, value);
            }
        }

        /// <summary>
        /// A change here, on or off, makes the PropertyChanged handler copy the flag to the busy
        /// content view model and clear Progress and BusyContentName.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                Set(() => IsBusy, ref _isBusy, value);
                // Calls the base OnPropertyChanged(string) overload, not the private event handler
                // of the same name, to notify the computed IsMainViewVisible; this runs on every
                // assignment, even one with the current value.
                OnPropertyChanged(GetPropertyName(() => IsMainViewVisible));
            }
        }

        /// <summary>
        /// Label for the busy content view model; each change is copied there together with IsBusy
        /// and Progress.
        /// </summary>
        public string BusyContentName
        {
            get
            {
                return _busyContentName;
            }
            set
            {
                Set(() => BusyContentName, ref _busyContentName, value);
            }
        }

        /// <summary>
        /// Cleared to 0 whenever IsBusy changes, so progress has to be set after switching IsBusy
        /// on, not before, or it is overwritten.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        /// <summary>
        /// Computed from IsBusy on each read, not stored, and raised with it, so the main view and
        /// the busy indicator are never both visible.
        /// </summary>
        public bool IsMainViewVisible
        {
            get
            {
                return !IsBusy;
            }
        }

        /// <summary>
        /// Child view models are set only in the constructor, hence the private setters; each goes
        /// through Set so bindings are notified once the instance exists.
        /// </summary>
        public SideMenuViewModel SideMenuViewModel
        {
            get
            {
                return sideMenuViewModel;
            }
            private set
            {
                Set(() => SideMenuViewModel, ref sideMenuViewModel, value);
            }
        }

        public MandantOverviewListViewModel MandantOverviewListViewModel
        {
            get
            {
                return mandantOverviewListViewModel;
            }
            private set
            {
                Set(() => MandantOverviewListViewModel, ref mandantOverviewListViewModel, value);
            }
        }

        public OfficesOverviewListViewModel OfficesOverviewListViewModel
        {
            get
            {
                return _officesOverviewListViewModel;
            }
            private set
            {
                Set(() => OfficesOverviewListViewModel, ref _officesOverviewListViewModel, value);
            }
        }

        public UsersOverviewListViewModel UsersOverviewListViewModel
        {
            get
            {
                return usersOverviewListViewModel;
            }
            private set
            {
                Set(() => UsersOverviewListViewModel, ref usersOverviewListViewModel, value);
            }
        }

        public CreateOfficeViewModel CreateOfficeViewModel
        {
            get
            {
                return createOfficeViewModel;
            }
            private set
            {
                Set(() => CreateOfficeViewModel, ref createOfficeViewModel, value);
            }
        }

        public EditOfficeViewModel EditOfficeViewModel
        {
            get
            {
                return editOfficeViewModel;
            }
            private set
            {
                Set(() => EditOfficeViewModel, ref editOfficeViewModel, value);
            }
        }

        
        public CreateMandantViewModel CreateMandantViewModel
        {
            get
            {
                return createMandantViewModel;
            }
            private set
            {
                Set(() => CreateMandantViewModel, ref createMandantViewModel, value);
            }
        }

        public EditMandantViewModel EditMandantViewModel
        {
            get
            {
                return editMandantViewModel;
            }
            private set
            {
                Set(() => EditMandantViewModel, ref editMandantViewModel, value);
            }

        }

        public NoMandantViewModel NoMandantViewModel
        {
            get
            {
                return noMandantViewModel;
            }
            private set
            {
                Set(() => NoMandantViewModel, ref noMandantViewModel, value);
            }
        }
       
        public CreateUserViewModel CreateUserViewModel
        {
            get
            {
                return createUserViewModel;
            }
            private set
            {
                Set(() => CreateUserViewModel, ref createUserViewModel, value);

            }
        }

        public EditUserViewModel EditUserViewModel
        {
            get
            {
                return editUserViewModel;
            }
            private set
            {
                Set(() => EditUserViewModel, ref editUserViewModel, value);
            }
        }

        public OfficesOverviewReportingViewModel OfficesOverviewReportingViewModel
        {
            get
            {
                return officesOverviewReportingViewModel;
            }
            private set
            {
                Set(() => OfficesOverviewReportingViewModel, ref officesOverviewReportingViewModel, value);
            }
        }

        public UsersOverviewReportingViewModel UsersOverviewReportingViewModel
        {
            get
            {
                return usersOverviewReportingViewModel;
            }
            private set
            {
                Set(() => UsersOverviewReportingViewModel, ref usersOverviewReportingViewModel, value);
            }
        }

        public MandantsOverviewReportingViewModel MandantsOverviewReportingViewModel
        {
            get
            {
                return mandantsOverviewReportingViewModel;
            }
            private set
            {
                Set(() => MandantsOverviewReportingViewModel, ref mandantsOverviewReportingViewModel, value);
            }
        }

        public AppsUsagesReportingViewModel AppsUsagesReportingViewModel
        {
            get
            {
                return appsUsagesReportingViewModel;
            }
            private set
            {
                Set(() => AppsUsagesReportingViewModel, ref appsUsagesReportingViewModel, value);
            }
        }

        public TreuhandstelleAppsUsageInvoiceReportingViewModel TreuhandstelleAppsUsageInvoiceReportingViewModel
        {
            get
            {
                return treuhandstelleAppsUsageInvoiceReportingViewModel;
            }
            private set
            {
                // Uses the Set overload that takes no property expression, as do the setters that
                // follow.
                Set(ref treuhandstelleAppsUsageInvoiceReportingViewModel, value); ;
            }
        }

        public ManagementOverviewReportingViewModel ManagementOverviewReportingViewModel
        {
            get
            {
                return managementManagementOverviewReportingViewModel;
            }
            // Unlike its neighbours this setter is public, so outside code can replace the
            // instance; GetViewModel reads the property each time, so a replacement is the object
            // that later Activated and Deactivated calls reach.
            set
            {
                Set(ref managementManagementOverviewReportingViewModel, value);
            }
        }

        /// <summary>
        /// User group screens: overview, create and edit, each a single instance created in the
        /// constructor and returned by GetViewModel for its matching MainView value.
        /// </summary>
        public UserGroupsOverviewViewModel UserGroupsOverviewViewModel
        {
            get
            {
                return userGroupsOverviewViewModel;
            }
            private set
            {
                Set(ref userGroupsOverviewViewModel, value);
            }
        }

        public CreateUserGroupViewModel CreateUserGroupViewModel
        {
            get 
            {
                return createUserGroupViewModel;
            }
            private set
            {
                Set(ref createUserGroupViewModel, value);
            }
        }

        public EditUserGroupViewModel EditUserGroupViewModel
        {
            get
            {
                return editUserGroupViewModel;
            }

            private set
            {
                Set(ref editUserGroupViewModel, value);
            }
        }

        /// <summary>
        /// User alarm screens follow the same pattern as the user group screens: overview, create
        /// and edit, one instance each.
        /// </summary>
        public UserAlarmsOverviewViewModel UserAlarmsOverviewViewModel
        {
            get
            {
                return userAlarmsOverviewViewModel;
            }

            private set
            {
                Set(ref userAlarmsOverviewViewModel, value);
            }
        }

        public CreateUserAlarmViewModel CreateUserAlarmViewModel
        {
            get
            {
                return createUserAlarmViewModel;
            }

            private set
            {
                Set(ref createUserAlarmViewModel, value);
            }
        }

        public EditUserAlarmViewModel EditUserAlarmViewModel
        {
            get
            {
                return editUserAlarmViewModel;
            }

            private set
            {
                Set(ref editUserAlarmViewModel, value);
            }
        }

        public TransitoryPostingsOverviewViewModel TransitoryPostingsOverviewViewModel
        {
            get
            {
                return transitoryPostingsOverviewViewModel;
            }

            private set
            {
                Set(ref transitoryPostingsOverviewViewModel, value );
            }
        }

        public TransitoryPostingsNewViewModel TransitoryPostingsNewViewModel
        {
            get
            {
                return transitoryPostingsNewViewModel;
            }

            private set
            {
                Set(ref transitoryPostingsNewViewModel, value);
            }
        }

        public TransitoryPostingsEditViewModel TransitoryPostingsEditViewModel
        {
            get
            {
                return transitoryPostingsEditViewModel;
            }

            private set
            {
                Set(ref transitoryPostingsEditViewModel, value);
            }
        }

        /// <summary>
        /// Created next to the transitory postings view models in the constructor, but mapped in
        /// GetViewModel to MainViewType.ExportBuchungRunReporting.
        /// </summary>
        public ExportBuchungRunReportingViewModel ExportBuchungRunReportingViewModel
        {
            get
            {
                return exportBuchungRunReportingViewModel;
            }

            private set
            {
                Set(ref exportBuchungRunReportingViewModel, value);
            }
        }
        #endregion public

        #region private Methods
        /// <summary>
        /// Runs before MainView takes its new value, so GetViewModel still returns the view model
        /// of the screen being left and Deactivated reaches the outgoing screen. Other property
        /// names are ignored here.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == GetPropertyName(() => MainView))
            {
                var viewModel = GetViewModel();
                // GetViewModel returns null for MainView values it does not map, in which case no
                // screen is deactivated.
                if (viewModel != null)
                    viewModel.Deactivated();
            }
        }

        /// <summary>
        /// Keeps the busy content view model in step with the busy properties and activates the
        /// screen view model after MainView changes. The MainView check is a separate if, not part
        /// of the else-if chain, so it is evaluated for every property name.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName(() => IsBusy))
            {
                if (busyContentViewModel != null)
                {
                    // Only IsBusy is copied here. When the setters for the next two assignments
                    // raise PropertyChanged, this method is re-entered through the second branch
                    // and copies the cleared Progress and BusyContentName as well.
                    busyContentViewModel.IsBusy = IsBusy;

                    // Every IsBusy change starts from a clean state: if Progress had reached 75,
                    // turning IsBusy off or on shows 0 again until Progress is set anew.
                    Progress = 0;
                    BusyContentName = string.Empty;
                }
            }
            else if (e.PropertyName == GetPropertyName(() => BusyContentName) 
                || e.PropertyName == GetPropertyName(() => Progress))
            {
                if (busyContentViewModel != null)
                {
                    // All three values are copied together, so the busy content view model never
                    // pairs a new label or progress with a stale busy flag.
                    busyContentViewModel.IsBusy = IsBusy;
                    busyContentViewModel.Progress = Progress;
                    busyContentViewModel.BusyContentName = BusyContentName;
                }
            }

            if (e.PropertyName == GetPropertyName(() => MainView))
            {
                // Reads MainView after the change, so this is the view model of the incoming
                // screen; unmapped values yield null and nothing is activated.
                var viewModel = GetViewModel();
                if (viewModel != null)
                    viewModel.Activated();

                // Besides activating its view model, the no-mandant screen also sets the current
                // action name in the shared SecurityUserCache to the localized
                // NoMandantFoundTitle; other screens leave that value unchanged here.
                if (MainView == ViewModels.MainViewType.NoMandantFoundView)
                {
                    SecurityUserCache.Current.CurrentActionName = Localization.ManagementLocalization.NoMandantFoundTitle;
                }

            }
        }

        /// <summary>
        /// Maps the current MainView to the child view model that owns that screen. Both handlers
        /// depend on it, so a screen receives Activated and Deactivated calls only if it has a case
        /// here.
        /// </summary>
        private BaseViewModel GetViewModel()
        {
            switch (MainView)
            {
                case MainViewType.MandantOverviewList:
                    return MandantOverviewListViewModel;
                case MainViewType.OfficesOverviewList:
                    return OfficesOverviewListViewModel;
                case MainViewType.UsersOverviewList:
                    return UsersOverviewListViewModel;
                case MainViewType.CreateOfficeView:
                    return CreateOfficeViewModel;
                case MainViewType.EditOfficeView:
                    return EditOfficeViewModel;
                case MainViewType.CreateMandantView:
                    return CreateMandantViewModel;
                case MainViewType.EditMandantView:
                    return EditMandantViewModel;
                case MainViewType.NoMandantFoundView:
                    return NoMandantViewModel;
                case MainViewType.CreateUserView:
                    return CreateUserViewModel;
                case MainViewType.EditUserView:
                    return EditUserViewModel;
                case MainViewType.OfficesOverviewReporting:
                    return OfficesOverviewReportingViewModel;
                case MainViewType.UsersOverviewReporting:
                    return UsersOverviewReportingViewModel;
                case MainViewType.MandantsOverviewReporting:
                    return MandantsOverviewReportingViewModel;
                case MainViewType.AppsUsagesReporting:
                    return AppsUsagesReportingViewModel;
                case MainViewType.TreuhandstelleAppsUsageInvoiceReporting:
                    return TreuhandstelleAppsUsageInvoiceReportingViewModel;
                case MainViewType.ManagementOverviewReporting:
                    return ManagementOverviewReportingViewModel;
                case MainViewType.UserGroupsOverview:
                    return UserGroupsOverviewViewModel;
                case MainViewType.CreateUserGroup:
                    return CreateUserGroupViewModel;
                case MainViewType.EditUserGroup:
                    return EditUserGroupViewModel;
                case MainViewType.UserAlarmsOverview:
                    return UserAlarmsOverviewViewModel;
                case MainViewType.CreateUserAlarm:
                    return CreateUserAlarmViewModel;
                case MainViewType.EditUserAlarm:
                    return EditUserAlarmViewModel;
                case MainViewType.TransitoryPostingsOverview:
                    return TransitoryPostingsOverviewViewModel;
                case MainViewType.TransitoryPostingsNew:
                    return TransitoryPostingsNewViewModel;
                case MainViewType.TransitoryPostingsEdit: 
                    return TransitoryPostingsEditViewModel;
                case MainViewType.ExportBuchungRunReporting:
                    return ExportBuchungRunReportingViewModel;
                // Any MainViewType without a case gets null and is skipped by both handlers.
                default:
                    return null;
            }
        }
        #endregion private Methods


    }
}

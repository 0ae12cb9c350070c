/*
 * Runs a mandant overview screen that switches between an active and a deactivated sub-list and
 * shares one search pattern, role filter and user filter between them. The IsActiveMandants and
 * IsDeactivatedMandants flags set MandantOverviewListViewType. The changing handler deactivates
 * the outgoing sub-view-model, and the changed handler clears the search patterns and activates
 * the incoming one. A role change rebuilds the user filter list from a cache that a background
 * call fills, and role or user filter changes reload the current sub-list unless
 * doNotUpdateMandantList is set. Activated loads the filters and restores the search pattern that
 * Deactivated saved.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Common;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace ELNOVAN.UI.Management.ViewModels.Mandants {
  public class MandantOverviewListViewModel : BaseViewModel {
    #region Variables

    private ManagementViewModel managementViewModel;

    private bool isActiveMandants;
    private bool isDeactivatedMandants;

    private readonly ObservableCollection<RoleViewModel> allRoles = new ObservableCollection<RoleViewModel>();
    private RoleViewModel selectedRole;

    /// <summary>
    /// Rebuilt by FilterUsers from allUsersCache; the UI binds to this list, while the cache keeps
    /// the unfiltered users from LoadUsers.
    /// </summary>
    public ObservableCollection<MandantUserFilterModel> AllUsers { get; } = new ObservableCollection<MandantUserFilterModel>();
    private readonly ObservableCollection<User> allUsersCache = new ObservableCollection<User>();
    private MandantUserFilterModel selectedUserFilter;

    private string mandantListSearchPattern;

    /// <summary>
    /// Holds the pattern captured in Deactivated so the next Activated can put it back.
    /// </summary>
    private string lastMandantListSearchPattern;

    private MandantOverviewListViewType mandantOverviewListViewType;

    private ActiveMandantOverviewListViewModel activeMandantOverviewListViewModel;
    private DeactivatedMandantOverviewListViewModel deactivatedMandantOverviewListViewModel;

    /// <summary>
    /// Set around selections that LoadRoles and FilterUsers make in code, so those assignments
    /// don't reload the current sub-list.
    /// </summary>
    private bool doNotUpdateMandantList;

    #endregion

    #region Constructor

    /// <summary>
    /// IsActiveMandants is assigned before the handlers are attached, so that first assignment runs
    /// no handler and MandantOverviewListViewType keeps its default value.
    /// </summary>
    public MandantOverviewListViewModel(ManagementViewModel managementViewModel) {
      ManagementViewModel = managementViewModel;

      ActiveMandantOverviewListViewModel = new ActiveMandantOverviewListViewModel(managementViewModel);
      DeactivatedMandantOverviewListViewModel = new DeactivatedMandantOverviewListViewModel(managementViewModel);

      IsActiveMandants = true;

      PropertyChanging += OnPropertyChanging;
      PropertyChanged += OnPropertyChanged;
    }

    #endregion

    #region Properties

    public ManagementViewModel ManagementViewModel {
      get { return managementViewModel; }
      private set { Set(() => ManagementViewModel, ref managementViewModel, value); }
    }

    public bool IsActiveMandants {
      get { return isActiveMandants; }
      set { Set(() => IsActiveMandants, ref isActiveMandants, value); }
    }

    public bool IsDeactivatedMandants {
      get { return isDeactivatedMandants; }
      set { Set(() => IsDeactivatedMandants, ref isDeactivatedMandants, value); }
    }

    public ObservableCollection<RoleViewModel> AllRoles {
      get { return allRoles; }
    }

    public RoleViewModel SelectedRole {
      get { return selectedRole; }
      set { Set(() => SelectedRole, ref selectedRole, value); }
    }

    public MandantUserFilterModel SelectedUserFilter {
      get { return selectedUserFilter; }
      set { Set(() => SelectedUserFilter, ref selectedUserFilter, value); }
    }

    public string MandantListSearchPattern {
      get { return mandantListSearchPattern; }
      set { Set(() => MandantListSearchPattern, ref mandantListSearchPattern, value); }
    }

    public string LastMandantListSearchPattern {
      get { return lastMandantListSearchPattern; }
      set { Set(() => LastMandantListSearchPattern, ref lastMandantListSearchPattern, value); }
    }

    public MandantOverviewListViewType MandantOverviewListViewType {
      get { return mandantOverviewListViewType; }
      set { Set(() => MandantOverviewListViewType, ref mandantOverviewListViewType, value); }
    }

    public ActiveMandantOverviewListViewModel ActiveMandantOverviewListViewModel {
      get { return activeMandantOverviewListViewModel; }
      private set { Set(() => ActiveMandantOverviewListViewModel, ref activeMandantOverviewListViewModel, value); }
    }

    public DeactivatedMandantOverviewListViewModel DeactivatedMandantOverviewListViewModel {
      get { return deactivatedMandantOverviewListViewModel; }
      private set { Set(() => DeactivatedMandantOverviewListViewModel, ref deactivatedMandantOverviewListViewModel, value); }
    }

    #endregion

    #region Methods

    public override void Activated() {
      base.Activated();
      // These flags cover only the synchronous part of loading; LoadUsers finishes later on its
      // completion callback and sets the flag again itself.
      ActiveMandantOverviewListViewModel.DoNotReloadMandantList = true;
      DeactivatedMandantOverviewListViewModel.DoNotReloadMandantList = true;

      LoadRoles();
      LoadUsers();

      ActiveMandantOverviewListViewModel.DoNotReloadMandantList = false;
      DeactivatedMandantOverviewListViewModel.DoNotReloadMandantList = false;

      // Going through None first makes the switch to ActiveMandants a real value change even when
      // that type was already set, so the changing and changed handlers deactivate and activate
      // the sub-views.
      MandantOverviewListViewType = MandantOverviewListViewType.None;
      MandantOverviewListViewType = MandantOverviewListViewType.ActiveMandants;
      // Clearing before restoring makes the restore a change. For example, with a saved pattern
      // "abc", the type switch and this line leave the pattern empty, and the next line sets
      // "abc", which the changed handler forwards to the active sub-view.
      MandantListSearchPattern = string.Empty;
      MandantListSearchPattern = LastMandantListSearchPattern;
      // The false assignment comes first; the true assignment then sets the view type to
      // ActiveMandants again, which it already is.
      IsDeactivatedMandants = false;
      IsActiveMandants = true;

      SecurityUserCache.Current.CurrentActionName = ManagementLocalization.Mandanten;
    }

    public override void Deactivated() {
      base.Deactivated();

      // Reads the pattern from the current sub-view rather than this class, so text entered there
      // is kept; it is null when the type is None.
      MandantOverviewListViewModelBase viewModel = this.GetViewModel();
      LastMandantListSearchPattern = viewModel?.MandantListSearchPattern;
    }

    #endregion

    #region Events

    /// <summary>
    /// PropertyChanging fires before the new value is stored, so GetViewModel still returns the
    /// sub-view that is being left.
    /// </summary>
    private void OnPropertyChanging(object sender, PropertyChangingEventArgs e) {
      if (e.PropertyName == GetPropertyName(() => MandantOverviewListViewType)) {
        MandantOverviewListViewModelBase viewModel = this.GetViewModel();
        viewModel?.Deactivated();
      }
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
      if (e.PropertyName == GetPropertyName(() => MandantListSearchPattern)) {
        MandantOverviewListViewModelBase viewModel = this.GetViewModel();
        if (viewModel != null) {
          // The flag is set before the pattern is handed over, so the sub-view sees it when its
          // own pattern changes.
          viewModel.SearchForActiveMandant = true;
          viewModel.MandantListSearchPattern = MandantListSearchPattern;
        }
      }

      if (e.PropertyName == GetPropertyName(() => MandantOverviewListViewType)) {
        MandantOverviewListViewModelBase viewModel = this.GetViewModel();
        if (viewModel != null) {
          // Clearing MandantListSearchPattern below re-enters this handler and forwards the empty
          // pattern to this sub-view; the flag stops those assignments from reloading before
          // Activated runs.
          viewModel.DoNotReloadMandantList = true;
          MandantListSearchPattern = string.Empty;
          ActiveMandantOverviewListViewModel.MandantListSearchPattern = string.Empty;
          DeactivatedMandantOverviewListViewModel.MandantListSearchPattern = string.Empty;
          viewModel.DoNotReloadMandantList = false;
          viewModel.Activated();
        }
      }

      if (e.PropertyName == GetPropertyName(() => SelectedRole)) {
        // FilterUsers runs first, so the user filter is back on its first entry before the list
        // reloads.
        FilterUsers();

        MandantOverviewListViewModelBase viewModel = this.GetViewModel();
        if (viewModel != null && !doNotUpdateMandantList) {
          viewModel.SearchForActiveMandant = true;
          viewModel.ReloadMandantData();
        }
      }

      if (e.PropertyName == GetPropertyName(() => SelectedUserFilter)) {
        MandantOverviewListViewModelBase viewModel = this.GetViewModel();
        if (viewModel != null && !doNotUpdateMandantList) {
          viewModel.SearchForActiveMandant = true;
          viewModel.ReloadMandantData();
        }
      }

      // Only a true value switches the view; setting either flag to false changes nothing here.
      if (e.PropertyName == GetPropertyName(() => IsActiveMandants) && IsActiveMandants)
        MandantOverviewListViewType = MandantOverviewListViewType.ActiveMandants;

      if (e.PropertyName == GetPropertyName(() => IsDeactivatedMandants) && IsDeactivatedMandants)
        MandantOverviewListViewType = MandantOverviewListViewType.DeactivatedMandants;
    }

    /// <summary>
    /// With no role or NoRole selected, the list is NoUser, UnassociatedUsers, OnlyAssignedToMe and
    /// then every cached user. With a specific role, it is NoUser plus the users whose RolesMember
    /// equals that role's value. Each user entry reads "UserName - FirstName LastName".
    /// </summary>
    private void FilterUsers() {
      AllUsers.Clear();

      AllUsers.Add(new MandantUserFilterModel(ManagementLocalization.NoUser, MandantUserFilterType.None));
      if (SelectedRole == null || SelectedRole.RoleName == ManagementLocalization.NoRole) // Nur wenn alle Rollen, oder kein Rolle, gewählt sind
      {
        AllUsers.Add(new MandantUserFilterModel(ManagementLocalization.UnassociatedUsers, MandantUserFilterType.UnassociatedMandants));
      }

      if (SelectedRole == null || SelectedRole.RoleName == ManagementLocalization.NoRole)
      {
        AllUsers.Add(new MandantUserFilterModel(ManagementLocalization.OnlyAssignedToMe, MandantUserFilterType.OnlyAssignedToMe));
      }

      foreach (User user in allUsersCache) {
        if (SelectedRole == null || SelectedRole.RoleName == ManagementLocalization.NoRole || user.RolesMember == (int) SelectedRole.Role) {
          AllUsers.Add(new MandantUserFilterModel(user.UserName + " - " + user.FirstName + " " + user.LastName, MandantUserFilterType.FilterByUser, user));
        }
      }

      // The list always holds NoUser here. The guard stops this selection from reloading, because
      // the SelectedRole handler reloads right after FilterUsers returns.
      if (AllUsers.Count > 0) {
        doNotUpdateMandantList = true;
        SelectedUserFilter = AllUsers[0];
        doNotUpdateMandantList = false;
      }
    }

    /// <summary>
    /// Maps the view type to its sub-view; None and any other value give null, which every caller
    /// checks.
    /// </summary>
    private MandantOverviewListViewModelBase GetViewModel() {

      switch (MandantOverviewListViewType) {
        case MandantOverviewListViewType.ActiveMandants:
          return ActiveMandantOverviewListViewModel;

        case MandantOverviewListViewType.DeactivatedMandants:
          return DeactivatedMandantOverviewListViewModel;

        default:
          return null;
      }
    }

    /// <summary>
    /// The first entry is NoRole and leaves Role at its default. Distinct drops enum aliases that
    /// share a value. A role is listed only if its number is below the current user's RolesMember;
    /// with RolesMember 3, roles 0, 1 and 2 appear.
    /// </summary>
    private void LoadRoles() {
      AllRoles.Clear();
      AllRoles.Add(new RoleViewModel { RoleName = ManagementLocalization.NoRole });

      foreach (Role role in Enum.GetValues(typeof (Role)).Cast<Role>().Distinct()) {
        if ((int) role < SecurityUserCache.Current.RolesMember) {
          AllRoles.Add(new RoleViewModel {
            Role = role,
            RoleName = RoleHelper.GetRoleMemberName(role)
          });
        }
      }
      // Selecting the first role still runs FilterUsers through the changed handler; only the
      // reload is suppressed.
      doNotUpdateMandantList = true;
      SelectedRole = AllRoles[0];
      doNotUpdateMandantList = false;
    }

    /// <summary>
    /// Fetches the users through Management.GetUsers on a worker thread. The completion callback
    /// refills the cache and, when a sub-view is current, rebuilds AllUsers under that sub-view's
    /// reload guard.
    /// </summary>
    private void LoadUsers() {
      BackgroundWorker worker = new BackgroundWorker();
      worker.DoWork += (sender, e) => {
        ELNOVAN.CP.Management.Management cp = new ELNOVAN.CP.Management.Management();
        e.Result = cp.GetUsers(SecurityUserCache.Current, false, null, false);
      };
      worker.RunWorkerCompleted += (sender, e) => {
        // Reading e.Result when e.Error is set would rethrow, so a failed call or a result that
        // isn't a List<User> leaves the cache as it was.
        List<User> users = e.Error == null ? e.Result as List<User> : null;
        if (users != null) {
          allUsersCache.Clear();
          users.ForEach(u => { allUsersCache.Add(u); });

          MandantOverviewListViewModelBase viewModel = this.GetViewModel();
          if (viewModel != null) {
            viewModel.DoNotReloadMandantList = true;
            FilterUsers();
            viewModel.DoNotReloadMandantList = false;
          }
        }
      };
      worker.RunWorkerAsync();
    }

    #endregion
  }
}

/*
 * Hosts the users overview, switching between an active-users and a deactivated-users child view
 * model and offering a role-dependent list of user filters. Setting IsActiveUsers or
 * IsDeactivatedUsers to true selects the matching UsersOverviewListViewType. A change of that type
 * deactivates the outgoing child and activates the incoming one. Choosing a filter asks the shown
 * child to reload its users, except while Activated picks the default filter.
 */
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.ViewModels.Common;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Management.ViewModels.Users
{
    public class UsersOverviewListViewModel : ManagementViewModelBase
    {
        #region Private Members
        /// <summary>
        /// The child view currently shown. None means no child is active.
        /// </summary>
        private UsersOverviewListViewType usersOverviewListViewType;
        private bool isActiveUsers;
        private bool isDeactivatedUsers;
        private User currentUser;
        private readonly ObservableCollection<UserFilterModel> userFilters = new ObservableCollection<UserFilterModel>();
        /// <summary>
        /// True only while Activated selects the default filter, so that selection does not trigger
        /// a reload.
        /// </summary>
        private bool doNotUpdateUsersList;
        private UserFilterModel selectedUserFilter;
        private ActiveUsersOverviewListViewModel activeUsersOverviewListViewModel;
        private DeactivatedUsersOverviewListViewModel deactivatedUsersOverviewListViewModel;
        #endregion

        public UsersOverviewListViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
            ActiveUsersOverviewListViewModel = new ActiveUsersOverviewListViewModel(managementViewModel);
            DeactivatedUsersOverviewListViewModel = new DeactivatedUsersOverviewListViewModel(managementViewModel);

            // Set before the handlers are attached, so this assignment does not switch or activate
            // a child view.
            IsActiveUsers = true;

            PropertyChanging += OnPropertyChanging;
            PropertyChanged += OnPropertyChanged;
        }

        #region Public Poperties
        public bool IsActiveUsers
        {
            get { return isActiveUsers; }
            set { Set(() => IsActiveUsers, ref isActiveUsers, value); }
        }

        public bool IsDeactivatedUsers
        {
            get { return isDeactivatedUsers; }
            set { Set(() => IsDeactivatedUsers, ref isDeactivatedUsers, value); }
        }

        public bool IsFilterVisible
        {
            get { return SecurityUserCache.Current != null && SecurityUserCache.Current.CheckAccess(ELNOVAN.Common.Role.ProfiUser, ELNOVAN.Common.Role.ModuleSupport); }
        }

        public UsersOverviewListViewType UsersOverviewListViewType
        {
            get { return usersOverviewListViewType; }
            private set { Set(() => UsersOverviewListViewType, ref usersOverviewListViewType, value); }
        }

        public User CurrentUser
        {
            get { return currentUser; }
            set { Set(() => CurrentUser, ref currentUser, value); }
        }

        public ObservableCollection<UserFilterModel> UserFilters
        {
            get { return userFilters; }
        }

        public UserFilterModel SelectedUserFilter
        {
            get { return selectedUserFilter; }
            set { Set(() => SelectedUserFilter, ref selectedUserFilter, value); }
        }

        public ActiveUsersOverviewListViewModel ActiveUsersOverviewListViewModel
        {
            get { return activeUsersOverviewListViewModel; }
            private set { Set(() => ActiveUsersOverviewListViewModel, ref activeUsersOverviewListViewModel, value); }
        }

        public DeactivatedUsersOverviewListViewModel DeactivatedUsersOverviewListViewModel
        {
            get { return deactivatedUsersOverviewListViewModel; }
            private set { Set(() => DeactivatedUsersOverviewListViewModel, ref deactivatedUsersOverviewListViewModel, value); }
        }
        #endregion

        #region Public Methods
        public override void Activated()
        {
            base.Activated();

            // Deactivated resets the type to None without touching IsActiveUsers, which may still
            // be true. The type is therefore also set directly here so the active child is shown
            // again.
            IsDeactivatedUsers = false;
            IsActiveUsers = true;
            UsersOverviewListViewType = UsersOverviewListViewType.ActiveUsers;

            // Rebuilt on each activation because the entries depend on the current security user's
            // roles.
            UserFilters.Clear();
            UserFilters.Add(new UserFilterModel(ManagementLocalization.UserFilterAll, UserFilterType.All));

            // The two checks are exclusive. A user without ProfiUser gets the same-mandant filter;
            // a user with it gets the profi filter instead. All, simple-user and mandant filters
            // are added in every case, so a non-profi user sees: All, same mandant, simple user,
            // mandant.
            if (!RoleCheck.Access(SecurityUserCache.Current.RolesMember, ELNOVAN.Common.Role.ProfiUser))
            {
                UserFilters.Add(new UserFilterModel(ManagementLocalization.UserFilterSameMandant, UserFilterType.OnlySameMandant));
            }

            if (RoleCheck.Access(SecurityUserCache.Current.RolesMember, ELNOVAN.Common.Role.ProfiUser))
            {
                UserFilters.Add(new UserFilterModel(ManagementLocalization.UserFilterProfis, UserFilterType.RoleProfiUser));
            }

            UserFilters.Add(new UserFilterModel(ManagementLocalization.UserFilterSimpleUser, UserFilterType.RoleSimpleUser));
            UserFilters.Add(new UserFilterModel(ManagementLocalization.UserFilterMandants, UserFilterType.RoleMandant));

            // Suppresses the reload for the default selection. The active child has already loaded
            // its list in its own Activated, which ran when the type was set above.
            doNotUpdateUsersList = true;
            SelectedUserFilter = UserFilters.FirstOrDefault();
            doNotUpdateUsersList = false;

            SecurityUserCache.Current.CurrentActionName = ManagementLocalization.Users;
        }

        public override void Deactivated()
        {
            base.Deactivated();

            // Setting None deactivates the shown child through OnPropertyChanging and activates
            // nothing, since GetViewModel returns null for None.
            UsersOverviewListViewType = UsersOverviewListViewType.None;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Handles the change before the new value is stored, so GetViewModel still returns the
        /// outgoing child, which is deactivated here.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == BindableBase.GetPropertyName(() => UsersOverviewListViewType))
            {
                var viewModel = GetViewModel();
                if (viewModel != null)
                {
                    viewModel.Deactivated();
                }
            }
        }

        /// <summary>
        /// Handles the change after the new value is stored, so GetViewModel now returns the
        /// incoming child.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == BindableBase.GetPropertyName(() => UsersOverviewListViewType))
            {
                var viewModel = GetViewModel();
                if (viewModel != null)
                {
                    viewModel.Activated();
                }
            }

            if (e.PropertyName == BindableBase.GetPropertyName(() => IsActiveUsers))
            {
                // Only a true value switches the view; setting either flag to false changes
                // nothing here.
                if (IsActiveUsers)
                {
                    UsersOverviewListViewType = UsersOverviewListViewType.ActiveUsers;
                }
            }

            if (e.PropertyName == BindableBase.GetPropertyName(() => IsDeactivatedUsers))
            {
                if (IsDeactivatedUsers)
                {
                    UsersOverviewListViewType = UsersOverviewListViewType.DeactivatedUsers;
                }
            }

            if (e.PropertyName == BindableBase.GetPropertyName(() => SelectedUserFilter))
            {
                if (!doNotUpdateUsersList)
                {
                    // Only a child implementing IEditableUserViewModel can reload; the
                    // active-users child does so through ReloadUserList.
                    var viewModel = GetViewModel() as IEditableUserViewModel;
                    if (viewModel != null)
                    {
                        viewModel.ReloadUserList();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the view type to its child; None, or any other value, gives null, which both
        /// handlers skip.
        /// </summary>
        private ELNOVAN.UI.Common.ViewModels.BaseViewModel GetViewModel()
        {
            switch (UsersOverviewListViewType)
            {
                case UsersOverviewListViewType.ActiveUsers:
                    return ActiveUsersOverviewListViewModel;
                case UsersOverviewListViewType.DeactivatedUsers:
                    return DeactivatedUsersOverviewListViewModel;
            }

            return null;
        }
        #endregion
    }
}

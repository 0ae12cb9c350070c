/*
 * Shows the list of user groups and reacts to the current selection. Activation loads the groups
 * from the management service on a worker thread, replaces the list contents and resets the menu
 * to a single New entry, then listens to its own property changes. Selecting a group adds Edit and
 * Delete entries and fetches that group's users and mandants, and clearing the selection removes
 * those entries again. Edit hands the selection to the edit view model before switching views, and
 * Delete removes the group and reloads the whole list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Common;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Management.ViewModels.UserGroups
{
    public class UserGroupsOverviewViewModel : ManagementViewModelBase
    {
        // Fields

        private UserGroup currentUserGroup;
        private readonly ObservableCollection<UserGroup> userGroupsList = new ObservableCollection<UserGroup>();

        // Constructors

        public UserGroupsOverviewViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        // Properties

        public ObservableCollection<UserGroup> UserGroupsList
        {
            get { return this.userGroupsList; }
        }

        public UserGroup CurrentUserGroup
        {
            get { return this.currentUserGroup; }
            set { Set(ref this.currentUserGroup, value, false, "CurrentUserGroup"); }
        }

        // Methods

        public override void Activated()
        {
            base.Activated();
            // The returned task is not awaited, so Activated returns while the groups are still
            // loading.
            ActivateAsync();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complexity is caused due to code requird to load the data once the view toggled")]
        public async Task ActivateAsync()
        {
            this.ManagementViewModel.IsBusy = true;
            try
            {
            var management = new CP.Management.Management();
            // The service call runs through Task.Run to keep the UI thread free, and the list is
            // touched only after the await, back on the caller's context.
            var userGroups = await Task.Run(() => management.GetUserGroups(SecurityUserCache.Current));
            // Clearing and then adding in place keeps the bound collection instance while fully
            // replacing the earlier entries.
            this.UserGroupsList.Clear();
            userGroups.ForEach(this.UserGroupsList.Add);

            this.ManagementViewModel.Menu.Clear();
            this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.New, new RelayCommand(async p => await CreateNewUserGroupAsync())));

            // The handler is attached only after the load and the menu reset succeed, so an
            // exception above leaves later selection changes without effect on the menu;
            // Deactivated detaches it again.
            PropertyChanged += this.OnPropertyChanged;
            }
            finally
            {
                // The busy flag is cleared even when loading fails.
                this.ManagementViewModel.IsBusy = false;
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= this.OnPropertyChanged;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Code required to maintain filtered users and mandants list")]
        public async Task LoadingDetailsAsync(UserGroup userGroup)
        {
            // IsLoadingData stays true across both fetches and is set back only after the
            // companies have arrived or a fetch has failed.
            userGroup.IsLoadingData = true;
            try
            {
            var management = new CP.Management.Management();
            // The group object's Users and Mandants are overwritten with fresh data each time the
            // group is selected.
            userGroup.Users = await Task.Run(() => management.GetUsersByUserGroup(SecurityUserCache.Current, userGroup));

            userGroup.Users.ForEach(user =>
                                        {
                                            // RolesMember is cast to the Role enum to obtain the
                                            // display name stored in RoleMemberName.
                                            user.RoleMemberName = RoleHelper.GetRoleMemberName((Role)user.RolesMember);
                                        });

            // Mandants are fetched only after the users arrive, so if the first call throws, the
            // group keeps its previous mandants.
            userGroup.Mandants = await Task.Run(() => management.GetMandantsByUserGroup(SecurityUserCache.Current, userGroup));
            }
            catch (Exception e)
            {
                // The exception's own message is shown in the error alert.
                DialogService.Current.Alert(e.Message, ManagementLocalization.Error);
            }
            finally
            {
                userGroup.IsLoadingData = false;
            }
        }

        private async Task CreateNewUserGroupAsync()
        {
            this.ManagementViewModel.MainView = MainViewType.CreateUserGroup;
        }

        private async Task EditUserGroupAsync()
        {
            // Assigning first means the edit view model already holds the group when the main view
            // switches to it.
            this.ManagementViewModel.EditUserGroupViewModel.UserGroup = this.CurrentUserGroup;
            this.ManagementViewModel.MainView = MainViewType.EditUserGroup;
        }

        private async Task DeleteUserGroupAsync()
        {
            this.ManagementViewModel.IsBusy = true;
            try
            {
            var management = new CP.Management.Management();
            // Removal and reload run one after the other, and the list is replaced only if both
            // succeed; otherwise the alert shows the exception and the old list stays.
            await Task.Run(() => management.RemoveUserGroup(SecurityUserCache.Current, this.CurrentUserGroup));
            var userGroups = await Task.Run(() => management.GetUserGroups(SecurityUserCache.Current));
            this.UserGroupsList.Clear();
            userGroups.ForEach(this.UserGroupsList.Add);
            }
            catch (Exception e)
            {
                DialogService.Current.Alert(e.Message, ManagementLocalization.Error);
            }
            finally
            {
                this.ManagementViewModel.IsBusy = false;
            }
        }

        // Events

        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The handler receives every property change of this view model, but only changes of
            // CurrentUserGroup are acted on.
            if (propertyChangedEventArgs.PropertyName == "CurrentUserGroup")
            {
                if (CurrentUserGroup != null)
                {
                    // The header check keeps repeated selections from adding a second Edit or Delete.
                    if (this.ManagementViewModel.Menu.All(m => m.Header != ManagementLocalization.Edit))
                    {
                        this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Edit, new RelayCommand(async p => await EditUserGroupAsync())));
                    }

                    if (this.ManagementViewModel.Menu.All(m => m.Header != ManagementLocalization.Delete))
                    {
                        this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Delete, new RelayCommand(async p => await DeleteUserGroupAsync())));
                    }

                    // The details are awaited only after the menu is updated, so Edit and Delete
                    // appear before the users and mandants arrive.
                    await this.LoadingDetailsAsync(this.CurrentUserGroup);
                }
                else
                {
                    // Entries are found by their localized header text, so Edit and Delete are
                    // removed wherever they sit in the menu.
                    if (this.ManagementViewModel.Menu.Any(m => m.Header == ManagementLocalization.Edit))
                    {
                        this.ManagementViewModel.Menu.Remove(this.ManagementViewModel.Menu.Find(m => m.Header == ManagementLocalization.Edit));
                    }

                    if (this.ManagementViewModel.Menu.Any(m => m.Header == ManagementLocalization.Delete))
                    {
                        this.ManagementViewModel.Menu.Remove(this.ManagementViewModel.Menu.Find(m => m.Header == ManagementLocalization.Delete));
                    }
                }
            }
        }
    }
}

/*
 * Drives a user-group editor in which the group's users and mandants are picked from full lists.
 * The picks live in SelectedUsers and SelectedMandants, and each change to them rebuilds the
 * matching filtered list of entries still available, so an entry appears in only one of the two.
 * Activated wires those change handlers, the remove commands and a Save/Cancel menu, and
 * Deactivated unhooks the handlers. The group itself changes only on save, when its members are
 * replaced by the selections and sent to the management service, whose answer decides between
 * returning to the overview and showing an error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Windows.Input;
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

namespace ELNOVAN.UI.Management.ViewModels.UserGroups
{
    public abstract class EditUserGroupViewModelBase : ManagementViewModelBase
    {
        // Fields

        private UserGroup userGroup;
        private ICommand removeUserCommand;
        private ICommand removeMandantCommand;
        /// <summary>
        /// The full and filtered lists are readonly, so bindings keep the same instances; their
        /// contents are cleared and refilled in place rather than replaced.
        /// </summary>
        private readonly ObservableCollection<User> usersList = new ObservableCollection<User>();
        private readonly ObservableCollection<User> filteredUsersList = new ObservableCollection<User>();
        /// <summary>
        /// Change handlers are attached in Activated to whichever selection instance is held at
        /// that moment, and detached in Deactivated from whichever instance is held then.
        /// </summary>
        private ObservableCollection<User> selectedUsers = new ObservableCollection<User>();
        private readonly ObservableCollection<Mandant> mandantsList = new ObservableCollection<Mandant>();
        private readonly ObservableCollection<Mandant> filteredMandantsList = new ObservableCollection<Mandant>();
        private ObservableCollection<Mandant> selectedMandants = new ObservableCollection<Mandant>();

        // Constructors

        public EditUserGroupViewModelBase(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        // Properties

        public UserGroup UserGroup
        {
            get { return this.userGroup; }
            set { Set(ref this.userGroup, value, false, "UserGroup"); }
        }

        public ObservableCollection<User> UsersList
        {
            get { return this.usersList; }
        }

        public ObservableCollection<User> FilteredUsersList
        {
            get { return this.filteredUsersList; }
        }

        public ObservableCollection<User> SelectedUsers
        {
            get { return this.selectedUsers; }
            set { Set(ref this.selectedUsers, value, false, "SelectedUsers"); }
        }

        public ObservableCollection<Mandant> MandantsList
        {
            get { return this.mandantsList; }
        }

        public ObservableCollection<Mandant> FilteredMandantsList
        {
            get { return this.filteredMandantsList; }
        }

        public ObservableCollection<Mandant> SelectedMandants
        {
            get { return this.selectedMandants; }
            set { Set(ref this.selectedMandants, value, false, "SelectedMandants"); }
        }

        public ICommand RemoveUserCommand
        {
            get { return this.removeUserCommand; } 
            private set { Set(ref this.removeUserCommand, value, false, "RemoveUserCommand"); }
        }

        public ICommand RemoveMandantCommand
        {
            get { return this.removeMandantCommand; }
            private set { Set(ref this.removeMandantCommand, value, false, "RemoveMandantCommand"); }
        }

        // Methods


        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Base method calls must placed in the middle of the method")]
        public override void Activated()
        {
            base.Activated();

            // Every add or remove in a selection now rebuilds its filtered list; without this, a
            // removed entry would not reappear as available.
            SelectedUsers.CollectionChanged += this.SelectedUsersOnCollectionChanged;
            SelectedMandants.CollectionChanged += this.SelectedMandantsOnCollectionChanged;

            // Both commands are created anew on each activation, and their parameter is the item
            // to drop from the selection.
            RemoveUserCommand = new RelayCommand(async p => await RemoveUserAsync(p));
            RemoveMandantCommand = new RelayCommand(async p => await RemoveMandantAsync(p));

            // The shared menu is cleared first so entries from the previous view do not remain;
            // Save is added before Cancel.
            this.ManagementViewModel.Menu.Clear();
            this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Save, new RelayCommand(async p => await SaveUserGroupAsync())));
            this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Cancel, new RelayCommand(async p => await CancelAsync())));
        }

        /// <summary>
        /// Leaves without saving, and nothing needs undoing because the group's own member lists
        /// are written only in SaveUserGroupAsync.
        /// </summary>
        private async Task CancelAsync()
        {
            this.ManagementViewModel.MainView = MainViewType.UserGroupsOverview;
        }

        private async Task SaveUserGroupAsync()
        {
            // With no group assigned the save does nothing: the busy flag is not set, the service
            // is not called and no message is shown.
            if (this.UserGroup != null)
            {
                this.ManagementViewModel.IsBusy = true;
                try
                {
                var management = new CP.Management.Management();

                // Clearing before copying makes the members exactly the current selections, in
                // selection order; for example, selected users 4 and 7 replace whatever members
                // the group held before.
                this.UserGroup.Mandants.Clear();
                this.UserGroup.Users.Clear();
                SelectedMandants.ForEach(UserGroup.Mandants.Add);
                SelectedUsers.ForEach(UserGroup.Users.Add);

                // The saved group comes back from the service and replaces UserGroup when it is
                // not null; a null result counts as a failure in the check below.
                var savedUserGroup = await Task.Run(() => management.SaveUserGroup(SecurityUserCache.Current, this.UserGroup));
                if (savedUserGroup != null)
                {
                    this.UserGroup = savedUserGroup;
                }

                // The null-conditional makes a null result compare as null rather than false, so
                // it takes the error branch just like a result whose HasErrors is true.
                if (savedUserGroup?.HasErrors == false)
                {
                    this.ManagementViewModel.MainView = MainViewType.UserGroupsOverview;
                }
                else
                {
                    DialogService.Current.Alert(ManagementLocalization.SaveUserGroupError, ManagementLocalization.SaveUserGroupErrorTitle, false);
                }

                }
                catch (Exception)
                {
                    // Any exception, including one thrown by the background service call, shows
                    // the same alert as a reported failure and keeps the editor open.
                    DialogService.Current.Alert(ManagementLocalization.SaveUserGroupError, ManagementLocalization.SaveUserGroupErrorTitle, false);
                }
                finally
                {
                    // This runs on every path through the try, so the busy indicator clears after
                    // success, a reported error or an exception.
                    this.ManagementViewModel.IsBusy = false;
                }
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Unsubscribing stops the handlers from running while another view is shown and from
            // being attached twice on the next activation.
            SelectedUsers.CollectionChanged -= this.SelectedUsersOnCollectionChanged;
            SelectedMandants.CollectionChanged -= this.SelectedMandantsOnCollectionChanged;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Code required to maintain filtered users and mandants list")]
        protected void UpdateFilteredMandantList()
        {
            // The list is rebuilt from scratch each time and holds every mandant whose MandantID
            // matches no selected mandant, so matching is by ID, not by reference.
            this.FilteredMandantsList.Clear();
            this.MandantsList.Where(u => this.SelectedMandants.All(s => s.MandantID != u.MandantID)).ForEach(this.FilteredMandantsList.Add);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Code required to maintain filtered users and mandants list")]
        protected void UpdateFilteredUserList()
        {
            this.FilteredUsersList.Clear();
            // Example: a UsersList with UserID 1, 2 and 3 and a SelectedUsers holding ID 2 leaves
            // 1 and 3 here; each rebuild compares every listed user against every selected one.
            this.UsersList.Where(u => this.SelectedUsers.All(s => s.UserID != u.UserID)).ForEach(this.FilteredUsersList.Add);
        }

        // Events

        private void SelectedMandantsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            UpdateFilteredMandantList();
        }

        private void SelectedUsersOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            UpdateFilteredUserList();
        }

        private async Task RemoveUserAsync(object p)
        {
            // Any parameter that is not a User, including null, is ignored.
            var selectedUser = p as User;

            // Contains and Remove rely on the collection's equality for User, unlike the ID match
            // in the filter; a removal raises CollectionChanged, which puts the user back into
            // FilteredUsersList.
            if (selectedUser != null && SelectedUsers.Contains(selectedUser))
            {
                SelectedUsers.Remove(selectedUser);
            }
        }

        private async Task RemoveMandantAsync(object p)
        {
            // This follows the same flow as RemoveUserAsync: non-Mandant parameters are ignored,
            // and a removal refreshes FilteredMandantsList through the change handler.
            var mandant = p as Mandant;

            if (mandant != null && SelectedMandants.Contains(mandant))
            {
                SelectedMandants.Remove(mandant);
            }
        }
    }
}

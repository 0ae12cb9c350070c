using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands;
using ELNOVAN.UI.Management.Commands.Users;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;
using ManagementLocalization = ELNOVAN.UI.Management.Localization.ManagementLocalization;


namespace ELNOVAN.UI.Management.ViewModels.Users
{
    /// <summary>
   /// Table of users. The table shows only deactivated users.
   /// </summary>
    public class DeactivatedUsersOverviewListViewModel : ManagementViewModelBase, IEditableUserViewModel
    {
        /// <summary>
        /// Field to store the command for loading user view.
        /// </summary>
        private ICommand loadUserViewCommand;

        /// <summary>
        /// Field to store the currently selected user.
        /// </summary>
        private User _currentUser;

        /// <summary>
        /// Field to store the actual list of users in this overview.
        /// </summary>
        private readonly ObservableCollection<User> usersList = new ObservableCollection<User>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DeactivatedUsersOverviewListViewModel"/> class.
        /// </summary>
        /// <param name="managementViewModel">The view model of the main view.</param>
        public DeactivatedUsersOverviewListViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
            // load users list in the background
            this.LoadUserViewCommand = new LoadUsersCommand(managementViewModel, this, true);
        }

        /// <summary>
        /// Gets the users list.
        /// </summary>
        public ObservableCollection<User> UsersList
        {
            get
            {
                return usersList;
            }
        }

        /// <summary>
        /// Gets or sets the user currently selected.
        /// </summary>
        public User CurrentUser
        {
            get
            {
                return this._currentUser;
            }

            set
            {
                this.Set(() => CurrentUser, ref _currentUser, value);
            }
        }

        /// <summary>
        /// Gets or sets the command for loading user view.
        /// </summary>
        public ICommand LoadUserViewCommand
        {
            get
            {
                return this.loadUserViewCommand;
            }

            private set
            {
                this.Set(() => LoadUserViewCommand, ref this.loadUserViewCommand, value);
            }
        }

        #region override base methods

        /// <summary>
        /// Implements the action(s) to be executed, when its instance is Activated.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            // Clear all left (!) context menu items.
            this.ManagementViewModel.Menu.Clear();

            // view model activated --> register property changed event of itself, to alter the main view model's menu
            PropertyChanged += OnPropertyChanged;

            // Load data etc.
            this.LoadUserViewCommand.Execute(null);
        }

        /// <summary>
        /// Deactivates the ViewModel.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();

            // Unregister PropertyChanged event of this ViewModel instance to receive no further events.
            PropertyChanged -= OnPropertyChanged;
        }

        #endregion

        /// <summary>
        /// Loads the details required to display in the user view window.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>Nothing. Works on the given user.</returns>
        public async Task LoadingDetailsAsync(User user)
        {
            // The user is flagged as loading before any fetch starts, so a view bound to
            // IsLoadingData can show progress at once.
            user.IsLoadingData = true;

            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();

            // Tenants and group memberships are fetched one after the other on pool threads, so
            // the awaits keep the UI thread free while the user is updated between them.
            user.Mandants = await Task.Run(() => management.GetMandants(SecurityUserCache.Current, false, string.Empty, int.MaxValue, 0, null, user, false, false));
            user.UserGroups = await Task.Run(() => management.GetBelongingUserGroupsByUser(SecurityUserCache.Current, user));

            // IsLoadingData is reset only when both fetches succeed; if either throws, the flag
            // stays true.
            user.IsLoadingData = false;
        }

        /// <summary>
        /// Reload the user list.
        /// </summary>
        public void ReloadUserList()
        {
            // Uses the same background load command as activation, so a reload behaves like a
            // fresh open of the list.
            this.LoadUserViewCommand.Execute(null);
        }

        /// <summary>
        /// User selected event --> adapt menu of main view model
        /// </summary>
        /// <param name="sender">This object.</param>
        /// <param name="e">The changed property.</param>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of CurrentUser adjusts the menu; other property notifications from
            // this view model are ignored.
            if (e.PropertyName == BindableBase.GetPropertyName(() => CurrentUser))
            {
                // A non-null selection adds the Reactivate, Edit and Delete entries and loads the
                // user's clients and groups; clearing the selection removes the entries again.
                if (CurrentUser != null)
                {
                    // Data context from details from share, because the database model is used for the edit details view. Since the database model does not support Undo and Cancel.
                    this.ManagementViewModel.UsersOverviewListViewModel.CurrentUser = CurrentUser;
                    // If menu items are not part of the menu in main view model, add them.
                    if (!this.ManagementViewModel.Menu.ToList().Any(m => m.Header == ManagementLocalization.Reactivate))
                    {
                        this.ManagementViewModel.Menu.Add(new MenuViewModel(Localization.ManagementLocalization.Reactivate, new ReactivateUserCommand(this), null));
                    }

                    if (!this.ManagementViewModel.Menu.ToList().Any(m => m.Header == ManagementLocalization.Edit))
                    {
                        this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Edit, new SwitchManagementViewCommand(this.ManagementViewModel, MainViewType.EditUserView), null));
                    }

                    if (!this.ManagementViewModel.Menu.ToList().Any(m => m.Header == ManagementLocalization.Delete))
                    {
                        this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Delete, new ConfirmDeleteDeactivatedUserCommand(this.ManagementViewModel, this), null));
                    }

                    await this.LoadingDetailsAsync(this.CurrentUser);
                }
                else
                {
                    // Remove menu items --> clear command requires already activation of other views --> so that this command remove nothing or the wrong items
                    this.ManagementViewModel.Menu.Remove(this.ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.Edit));
                    // Menu.Remove receives null when no item with this header is found, for
                    // example after Activated cleared the menu.
                    this.ManagementViewModel.Menu.Remove(this.ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.Delete));
                    this.ManagementViewModel.Menu.Remove(this.ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.Reactivate));
                }
            }
        }
    }
}

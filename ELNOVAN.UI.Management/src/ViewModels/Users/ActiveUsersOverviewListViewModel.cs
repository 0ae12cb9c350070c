/*
 * Backs the list of active users in the management area. Activation rebuilds the shared menu,
 * adding demo-maintenance entries for administrators, and runs the load command. Selecting a user
 * mirrors that selection onto the parent users overview, adds Edit and Delete entries once, and
 * loads the user's mandants and groups in the background; clearing the selection removes those
 * entries. Both demo actions ask for confirmation, run the service call off the UI thread and
 * report the outcome in a dialog.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands;
using ELNOVAN.UI.Management.Commands.Users;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ELNOVAN.CP.Management;
using ELNOVAN.Common;
using System.ComponentModel;
using System.Threading.Tasks;
using ELNOVAN.Common.Management;

namespace ELNOVAN.UI.Management.ViewModels.Users
{
    public class ActiveUsersOverviewListViewModel : ManagementViewModelBase, IEditableUserViewModel
    {
        /// <summary>
        /// Readonly, so bindings see one collection instance for the lifetime of this view model.
        /// </summary>
        private readonly ObservableCollection<User> usersList = new ObservableCollection<User>();
        private User currentUser;
        private ICommand loadUserCommand;

        public ActiveUsersOverviewListViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
            // Built once and run both on activation and from ReloadUserList.
            LoadUserCommand = new LoadUsersCommand(managementViewModel, this, false);
        }

        public ObservableCollection<User> UsersList { get { return usersList; } }

        public User CurrentUser
        {
            get { return currentUser; }
            set { Set(() => CurrentUser, ref currentUser, value); }
        }

        public ICommand LoadUserCommand
        {
            get { return loadUserCommand; }
            private set { Set(() => LoadUserCommand, ref loadUserCommand, value); }
        }

        public override void Activated()
        {
            base.Activated();

            // Paired with the unsubscribe in Deactivated; without that pairing, repeated
            // activations would attach the handler more than once and run the selection logic
            // repeatedly.
            PropertyChanged += OnPropertyChanged;

            // The menu belongs to the parent and is shared with other views, so it is cleared and
            // rebuilt. Edit and Delete are added later, only once a user is selected.
            ManagementViewModel.Menu.Clear();
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.New, new SwitchManagementViewCommand(this.ManagementViewModel, MainViewType.CreateUserView)));
            // Only administrators get the two demo-maintenance entries.
            if (SecurityUserCache.Current.CheckAccess(ELNOVAN.Common.Role.Administrator))
            {
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.UpdateDemoMandant, new RelayCommand(async p => await UpdateDemoMandantManuallyAsync())));
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.SendDemoReminders, new RelayCommand(async p => await SendDemoMailsAsync())));
            }

            // Loading starts after the menu is in place.
            LoadUserCommand.Execute(null);
        }
        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnPropertyChanged;
        }

        /// <summary>
        /// Fills the user's Mandants and then its UserGroups through two background calls that run
        /// one after the other. IsLoadingData is true while they run so the view can show progress.
        /// </summary>
        public async Task LoadingDetailsAsync(User user)
        {
            user.IsLoadingData = true;

            var management = new CP.Management.Management();
            user.Mandants = await Task.Run(() => management.GetMandants(SecurityUserCache.Current, false, string.Empty, Int32.MaxValue, 0, userForRightsGroup: user));
            user.UserGroups = await Task.Run(()=> management.GetBelongingUserGroupsByUser(SecurityUserCache.Current, user));

            user.IsLoadingData = false;
        }

        public void ReloadUserList()
        {
            LoadUserCommand.Execute(null);
        }

        #region Private Methods
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentUser changes are handled; every other property raised by this view model
            // is ignored.
            if (e.PropertyName == BindableBase.GetPropertyName(() => CurrentUser))
            {
                if (CurrentUser != null)
                {
                    // Keeps the parent overview's CurrentUser equal to the selection made in this
                    // list.
                    ManagementViewModel.UsersOverviewListViewModel.CurrentUser = CurrentUser;
                    // Entries are matched by their localized header text, so Edit and Delete each
                    // appear at most once however often the selection changes.
                    if (ManagementViewModel.Menu.ToList().All(m => m.Header != ManagementLocalization.Edit))
                    {
                        ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Edit, new SwitchManagementViewCommand(this.ManagementViewModel, MainViewType.EditUserView)));
                    }

                    if (ManagementViewModel.Menu.ToList().All(m => m.Header != ManagementLocalization.Delete))
                    {
                        ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Delete, new SelectDeleteUserMethodCommand(this.ManagementViewModel, this)));
                    }

                    // Awaited inside an async void handler, so the property change returns before
                    // the details arrive.
                    await LoadingDetailsAsync(CurrentUser);
                }
                else
                {
                    // Find returns null when an entry is absent; Remove(null) then returns false
                    // without throwing, so clearing an already cleared selection is harmless.
                    ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.Edit));
                    ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.Delete));
                }
            }
        }

        private async Task UpdateDemoMandantManuallyAsync()
        {
            try
            {
                // If the user declines, no service call is made, yet the finally block still sets
                // IsBusy to false.
                if (DialogService.Current.Confirm(ManagementLocalization.SendUpdateDemoUsersConfirmation, ManagementLocalization.SendUpdateDemoUsersConfirmationTitle))
                {
                    ManagementViewModel.IsBusy = true;
                    var management = new ELNOVAN.CP.Management.Management();

                    await Task.Run(() => management.UpdateDemoMandantsManually(SecurityUserCache.Current));
                    DialogService.Current.Alert(ManagementLocalization.SendUpdateDemoUsersSuccessfully, ManagementLocalization.SendUpdateDemoUsersSuccessfullyTitle);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the call ends in an alert showing its message inside the
                // localized failure text instead of propagating.
                DialogService.Current.Alert(string.Format(ManagementLocalization.SendUpdateDemoUsersUnsuccessful, ex.Message), ManagementLocalization.SendUpdateDemoUsersUnsuccessfulTitle);
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Follows the same confirm, busy, background call and alert flow as
        /// UpdateDemoMandantManuallyAsync, here for the demo reminder mails.
        /// </summary>
        private async Task SendDemoMailsAsync()
        {
            try
            {
                if (DialogService.Current.Confirm(ManagementLocalization.SendDemoRemindersConfirmation, ManagementLocalization.SendDemoRemindersConfirmationTitle))
                {
                    ManagementViewModel.IsBusy = true;
                    var management = new ELNOVAN.CP.Management.Management();

                    await Task.Run(() => management.SendDemoUserReminderEmailsManually(SecurityUserCache.Current));
                    DialogService.Current.Alert(ManagementLocalization.SendDemoRemindersSuccessfully, ManagementLocalization.SendDemoRemindersSuccessfullyTitle);
                }
            }
            catch (Exception ex)
            {
                DialogService.Current.Alert(string.Format(ManagementLocalization.SendDemoRemindersUnsuccessful, ex.Message), ManagementLocalization.SendDemoRemindersUnsuccessfulTitle);
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }
        #endregion
    }
}

/*
 * Lists user alarms loaded through the management client and lets the user add, edit or delete
 * one. Activated resets the shared menu to New, names the current action, hooks OnPropertyChanged
 * and starts the load. Deactivated unhooks it and clears the selection. The handler adds Edit and
 * Delete when an alarm becomes selected and removes them when the selection is cleared.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;

namespace ELNOVAN.UI.Management.ViewModels.UserAlarms
{
    /// <summary>
    /// Lists all user alarms, active or not. New is always in the menu; Edit and Delete only while
    /// an alarm is selected.
    /// </summary>
    public class UserAlarmsOverviewViewModel : ManagementViewModelBase
    {
        private UserAlarm currentUserAlarm;

        public UserAlarmsOverviewViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        public ObservableCollection<UserAlarm> UserAlarmsList { get; } = new ObservableCollection<UserAlarm>();

        public UserAlarm CurrentUserAlarm
        {
            get { return currentUserAlarm; }
            set { Set(() => CurrentUserAlarm, ref currentUserAlarm, value); }
        }

        public override void Activated()
        {
            base.Activated();
            ManagementViewModel.Menu.Clear();
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.New, new RelayCommand(p => ManagementViewModel.MainView = MainViewType.CreateUserAlarm)));
            SecurityUserCache.Current.CurrentActionName = ManagementLocalization.UserAlarms;
            PropertyChanged += OnPropertyChanged;
            // Not awaited; IsBusy covers the load.
            LoadUserAlarmsAsync();
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnPropertyChanged;
            // Runs after the unhook, so the menu is left as it is until the next Activated clears
            // it.
            CurrentUserAlarm = null;
        }

        /// <summary>
        /// The busy flag is set first and cleared in finally, also when the server call throws; a
        /// null result leaves the list empty.
        /// </summary>
        private async Task LoadUserAlarmsAsync()
        {
            ManagementViewModel.IsBusy = true;
            try
            {
                var management = new CP.Management.Management();
                var userAlarms = await management.GetUserAlarmsAsync(SecurityUserCache.Current, false);
                UserAlarmsList.Clear();
                userAlarms?.ForEach(UserAlarmsList.Add);
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }

        private void EditUserAlarm()
        {
            // The edit screen works on this same alarm instance.
            ManagementViewModel.EditUserAlarmViewModel.UserAlarm = CurrentUserAlarm;
            ManagementViewModel.MainView = MainViewType.EditUserAlarm;
        }

        private async Task DeleteUserAlarmAsync()
        {
            // The selection is read once, so the null check and the delete call use the same alarm
            // even if CurrentUserAlarm changes during the await.
            var userAlarm = CurrentUserAlarm;
            if (userAlarm == null)
            {
                return;
            }

            var management = new CP.Management.Management();
            if (await management.DeleteUserAlarmAsync(SecurityUserCache.Current, userAlarm))
            {
                // Clearing the selection removes Edit and Delete through OnPropertyChanged before
                // the reload; a false result from the delete leaves everything as it was.
                CurrentUserAlarm = null;
                await LoadUserAlarmsAsync();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != GetPropertyName(() => CurrentUserAlarm))
            {
                return;
            }

            // Edit marks both entries, since they are added and removed as a pair.
            bool hasItems = ManagementViewModel.Menu.Any(m => m.Header == ManagementLocalization.Edit);
            // Example: a first selection adds Edit and Delete; a change to another alarm adds
            // nothing, as the commands read CurrentUserAlarm when they run; clearing the selection
            // removes both.
            if (CurrentUserAlarm != null && !hasItems)
            {
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Edit, new RelayCommand(p => EditUserAlarm())));
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Delete, new RelayCommand(async p => await DeleteUserAlarmAsync())));
            }
            else if (CurrentUserAlarm == null && hasItems)
            {
                ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.First(m => m.Header == ManagementLocalization.Edit));
                ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.First(m => m.Header == ManagementLocalization.Delete));
            }
        }
    }
}

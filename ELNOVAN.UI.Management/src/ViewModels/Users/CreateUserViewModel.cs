/*
 * Sets up a blank user for the create-user screen each time the view is activated. Activation
 * marks the management view busy, gives the user the None type, preselects the current security
 * user's office, runs the settings command, then loads every user group in the background into the
 * list before refreshing the filtered group list. Only after that setup is the property-change
 * handler attached; it keeps the demo suffix on the user name in line with the demo flag.
 * Deactivation detaches the handler from the same user object.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Commands.Users;
using ELNOVAN.UI.Management.Localization;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Management.ViewModels.Users
{
    public class CreateUserViewModel : EditUserViewModelBase
    {
        #region Constructors

        public CreateUserViewModel(IManagement management, ManagementViewModel managementViewModel)
            : base(management, managementViewModel)
        {
        }

        #endregion

        #region Overriden Methods

        public override void Activated()
        {
            base.Activated();
            // ActivateAsync is async void, so Activated returns at its first await and the rest of
            // the setup finishes later without the caller waiting for it.
            ActivateAsync();
        }

        private async void ActivateAsync()
        {
            ManagementViewModel.IsBusy = true;
            User = new User();
            SelectedUserType = UserTypes.Find(u => u == UserType.None);
            User.UserType = (int)SelectedUserType;

            var management = new CP.Management.Management();
            CanEditPassword = true;
            // The loop has no break, so if several offices share the current user's OfficeID the
            // last one is selected; if none match, SelectedOffice keeps its previous value.
            foreach (var office in Offices)
            {
                if (SecurityUserCache.Current != null && SecurityUserCache.Current.OfficeID == office.OfficeID)
                {
                    SelectedOffice = office;
                }
            }

            new LoadUserSettingsCommand(ManagementViewModel, this).Execute(null);

            UserGroupsList.Clear();
            SelectedUserGroups.Clear();

            // The group query runs off the UI thread; the lists are filled back on the calling
            // context after the await.
            // If the query fails, the error is shown, the group list stays empty and setup continues.
            try
            {
                var userGroupsList = await Task.Run(() => management.GetUserGroups(SecurityUserCache.Current));
                if (userGroupsList != null)
                {
                    userGroupsList.ForEach(UserGroupsList.Add);
                }
            }
            catch (Exception e)
            {
                DialogService.Current.Alert(e.Message, ManagementLocalization.Error);
            }

            UpdateFilteredUserGroupList();

            // Subscribing only at this point means the changes made to User during setup above do
            // not run the suffix handler.
            User.PropertyChanged += EditUserOnPropertyChanged;

            ManagementViewModel.IsBusy = false;
        }

        public override void Deactivated()
        {
            base.Deactivated();
            User.PropertyChanged -= EditUserOnPropertyChanged;
        }

        #endregion
        #region PrivateMethods

        private void EditUserOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var propertyName = propertyChangedEventArgs.PropertyName;
            // Changes to UserName itself are skipped, so the handler's own edits to UserName below
            // do not re-enter the suffix logic.
            if (propertyName != nameof(User.UserName) && propertyName != nameof(HasChanges))
            {
                // With prefix "ABC", a demo user named "ABC-jdoe" gets the suffix appended once; a
                // name that is only "ABC-" or is empty is left alone until real text is typed.
                if (User.IsDemoUser == true 
	                && !string.IsNullOrEmpty(User.UserName) 
	                && User.UserName != $"{SelectedOffice.OfficePrefix}-" 
	                && !User.UserName.EndsWith(UserSettingStrings.DemoSuffix))
                {
                    User.UserName += UserSettingStrings.DemoSuffix;
                }
                else if (User.IsDemoUser == false && !string.IsNullOrEmpty(User.UserName) && User.UserName.EndsWith(UserSettingStrings.DemoSuffix))
                {
                    // Removes exactly the suffix's length from the end, turning "ABC-jdoe" plus
                    // the suffix back into "ABC-jdoe" when the demo flag is cleared.
                    User.UserName = User.UserName.Substring(0, User.UserName.Length - UserSettingStrings.DemoSuffix.Length);
                }
            }
        }

        #endregion
    }
}

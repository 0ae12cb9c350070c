/*
 * Prepares a new client for creation and loads the users and user groups that the form can assign
 * to it. Activated starts ActivateAsync without awaiting it, and IsBusy shows the load in
 * progress. ActivateAsync resets the path and ATE fields, raises the cached user's role by one
 * step while it fetches users, and restores that role afterwards. It then loads the groups,
 * refreshes the filtered lists and hooks EditMandant's PropertyChanged. While hooked, ticking or
 * unticking IsDemoMandant adds or strips the demo prefix on Description. CreateNewMandantResult
 * pairs a client with a list of users.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;

using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Common;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    public class CreateMandantViewModel : EditMandantViewModelBase
    {
        #region constructors

        public CreateMandantViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        #endregion constructors

        #region overrides

        public override void Activated()
        {
            base.Activated();
            // Activated returns before users and groups have loaded.
            this.ActivateAsync();
        }
        public async void ActivateAsync()
        {
            this.ManagementViewModel.IsBusy = true;
            Mandant mandant = new Mandant { IsDemoMandant = false };
            // A new client starts without the paths and ATE choices of the client edited or saved
            // before.
            WinBizPath = AtePath = null;
            AteBetriebsdaten = AteBodennutzung = AteDivisoren = AteGrundstuecke = AteTierregister = false;

            

            var management = new CP.Management.Management();

            // The original role is saved so the finally block can put it back, even when the user
            // fetch throws.
            int role = SecurityUserCache.Current.RolesMember;

            try
            {
                // select the next higher role
                SecurityUserCache.Current.RolesMember = (int)RoleCheck.IncrementRole((Role)SecurityUserCache.Current.RolesMember);

                // Task.Run keeps the service call off the calling thread. After the await,
                // execution resumes on the captured context, where the bound collections are
                // updated.
                var users = await Task.Run(() => management.GetUsers(SecurityUserCache.Current, false));
                if (users != null)
                {
                    this.UsersList.Clear();
                    // Each user gets its role display name before it is added to UsersList.
                    users.ForEach(u => u.RoleMemberName = RoleHelper.GetRoleMemberName((Role)u.RolesMember));
                    users.ForEach(u => this.UsersList.Add(u));
                }

                this.EditMandant = mandant;
                this.SelectedUserGroups.Clear();
                this.SelectedUsers.Clear();
            }
            catch
            {
                // The second try block never runs after this rethrow, so IsBusy has to be cleared
                // here.
                this.ManagementViewModel.IsBusy = false;
                throw;
            }
            finally
            {
                SecurityUserCache.Current.RolesMember = role;
            }

            try
            {
            this.UserGroupsList.Clear();
            var userGroupsList = await Task.Run(() => management.GetUserGroups(SecurityUserCache.Current));
            if (userGroupsList != null)
            {
                userGroupsList.ForEach(this.UserGroupsList.Add);
            }

            UpdateFilteredUsersList();
            UpdatedFilteredUserGroupsList();

            // The handler is attached only after EditMandant holds the new client. Deactivated
            // detaches it from whatever EditMandant holds at that time.
            this.EditMandant.PropertyChanged += this.EditMandantOnPropertyChanged;
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }
        public override void Deactivated()
        {
            base.Deactivated();
            this.EditMandant.PropertyChanged -= this.EditMandantOnPropertyChanged;
        }
        #endregion overrides

        #region methods

        private void EditMandantOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // With prefix P, ticking demo turns "Farm" into "PFarm", and unticking turns it back
            // into "Farm". An empty or null Description becomes just P.
            if (propertyChangedEventArgs.PropertyName == "IsDemoMandant")
            {
                if (this.EditMandant.IsDemoMandant == true)
                {
                    // The StartsWith check stops the prefix from being added twice when the flag
                    // is set again.
                    if (string.IsNullOrEmpty(this.EditMandant.Description) || !this.EditMandant.Description.StartsWith(MandantSettingStrings.PrefixDemoMandant))
                    {
                        this.EditMandant.Description = MandantSettingStrings.PrefixDemoMandant + this.EditMandant.Description;
                    }
                }

                if (this.EditMandant.IsDemoMandant == false)
                {
                    if (!string.IsNullOrEmpty(this.EditMandant.Description) && this.EditMandant.Description.StartsWith(MandantSettingStrings.PrefixDemoMandant))
                    {
                        // Only the leading prefix is cut off. Text that merely contains the prefix
                        // later on stays unchanged.
                        this.EditMandant.Description = this.EditMandant.Description.Substring(MandantSettingStrings.PrefixDemoMandant.Length);
                    }
                }
            }
        }

        #endregion methods
    }

    /// <summary>
    /// Holds a client together with a list of users. No use of it appears in this code.
    /// </summary>
    public class CreateNewMandantResult
    {
        #region properties

        public Mandant Mandant { get; set; }

        public List<User> UsersList { get; set; }

        #endregion properties
    }
}

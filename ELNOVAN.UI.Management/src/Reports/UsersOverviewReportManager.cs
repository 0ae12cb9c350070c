/*
 * Builds the data for a users overview report from static, lazily filled lists shared by every
 * instance. The office list holds only the current security user's office. The user list is
 * queried with filters taken from the static UsersOverviewListViewModel, which must be assigned
 * before the first read. Each list stays cached until an internal setter replaces it, for example
 * with null.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Common;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.ViewModels.Users;
using System.Collections.Generic;

namespace ELNOVAN.UI.Management.Reports
{
    public class UsersOverviewReportManager
    {
        #region Private Fields

        private static List<Office> officesOverview;
        private static List<User> usersOverview;

        #endregion Private Fields

        #region Public Properties

        public static List<Office> OfficesOverview
        {
            get {
                if (officesOverview == null) {
                    officesOverview = new List<Office>();

                    // An empty list is kept when no office is found, so no new lookup happens
                    // until the list is reset.
                    Office office = new CP.Management.Management().GetOffice(SecurityUserCache.Current.OfficeID, SecurityUserCache.Current);

                    if (office != null) {
                        officesOverview.Add(office);
                    }
                }

                return officesOverview;
            }

            internal set {
                officesOverview = value;
            }
        }

        public static List<User> UsersOverview
        {
            get {
                if (usersOverview == null) {
                    // Only the deleted users are fetched when the view model does not show the
                    // active users, otherwise only the active ones.
                    bool onlyDeleted = !UsersOverviewListViewModel.IsActiveUsers;
                    bool isOnlySameMandant = false;
                    Role? roleFilter = null;

                    UserFilterModel userFilterModel = UsersOverviewListViewModel.SelectedUserFilter;

                    // A null filter leaves both the same-mandant restriction and the role filter
                    // off.
                    if (userFilterModel != null) {
                        isOnlySameMandant = userFilterModel.FilterType == UserFilterType.OnlySameMandant;

                        // Only these three filter types map to a role; any other type, including
                        // OnlySameMandant, leaves roleFilter null.
                        if (userFilterModel.FilterType == UserFilterType.RoleSimpleUser) {
                            roleFilter = Role.SimpleUser;
                        }
                        else if (userFilterModel.FilterType == UserFilterType.RoleMandant) {
                            roleFilter = Role.Mandant;
                        }
                        else if (userFilterModel.FilterType == UserFilterType.RoleProfiUser) {
                            roleFilter = Role.ProfiUser;
                        }
                    }

                    usersOverview = new CP.Management.Management().GetUsers(SecurityUserCache.Current, onlyDeleted, roleFilter, isOnlySameMandant);

                    // The fetched users are changed in place before the list is returned: each
                    // gets RoleMemberName set by RoleHelper from its RolesMember value cast to
                    // Role.
                    foreach (User user in usersOverview) {
                        user.RoleMemberName = RoleHelper.GetRoleMemberName((Role)user.RolesMember);
                    }
                }

                return usersOverview;
            }

            internal set {
                usersOverview = value;
            }
        }

        public static UsersOverviewListViewModel UsersOverviewListViewModel { get; internal set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Both instance methods hand out the static lists, so every instance sees the same cached
        /// data, and the first call triggers the fetch.
        /// </summary>
        public IEnumerable<Office> GetOfficesOverviewData()
        {
            return OfficesOverview;
        }

        public IEnumerable<User> GetUsersOverviewData()
        {
            return UsersOverview;
        }

        #endregion Public Methods
    }
}

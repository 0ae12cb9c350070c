using ELNOVAN.Common;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Management.ViewModels.Menu
{
    /// <summary>
    /// Role checks of the side-menu entries the constructor builds.
    /// </summary>
    public partial class SideMenuViewModel
    {
        /// <summary>
        /// Every logged-in user works with clients.
        /// </summary>
        public bool IsMenuMandantsVisible
        {
            get { return SecurityUserCache.Current != null; }
        }

        public bool IsMenuUsersVisible
        {
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Owner, Role.Agency, Role.Administrator); }
        }

        public bool IsMenuReportsVisible
        {
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Owner, Role.Agency, Role.Administrator); }
        }
    }
}

using ELNOVAN.Common;
using ELNOVAN.UI.Management.Localization;

namespace ELNOVAN.UI.Management.Common
{
    /// <summary>
    /// Display names of the roles, read from the "Role" + role name keys of the resources, the same
    /// keys the role filter of the client list reads.
    /// </summary>
    public static class RoleHelper
    {
        static RoleHelper()
        {
            // An alias may give the name in another case than its key, e.g. MANDANTADMINISTRATOR for
            // the key RoleMandantAdministrator.
            ManagementLocalization.ResourceManager.IgnoreCase = true;
        }

        /// <summary>
        /// A role without a resource key is shown by its enum name.
        /// </summary>
        public static string GetRoleMemberName(Role role)
        {
            return ManagementLocalization.ResourceManager.GetString("Role" + role) ?? role.ToString();
        }
    }
}

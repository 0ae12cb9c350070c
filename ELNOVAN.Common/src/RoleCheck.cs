/*
 * Static helpers for integer role bit masks: Access tests a mask against a set of roles, and
 * IncrementRole moves a role one step up a fixed ladder.
 */
namespace ELNOVAN.Common
{
    public static class RoleCheck
    {
        /// <summary>
        /// Returns true at the first right whose bits are all set in userRoles, and false for an
        /// empty list. For example, a mask of 6 against a right of 2 gives 6 &amp; 2 = 2, which
        /// matches. A right with value 0 always matches.
        /// </summary>
        public static bool Access(int userRoles, params Role[] neededRights)
        {
            bool found = false;
            foreach (var right in neededRights)
            {
                if ((userRoles & (int)right) == (int)right)
                {
                    // Gefunden
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Mandant becomes OfficeSimpleUser, then OfficeProfiUser, then OfficeAdmin. OfficeAdmin
        /// and SuperAdmin both give OfficeAdmin, and any other value falls back to Mandant.
        /// </summary>
        public static Role IncrementRole(Role role)
        {
            switch (role)
            {
                case Role.Mandant:
                    return Role.OfficeSimpleUser;
                case Role.OfficeSimpleUser:
                    return Role.OfficeProfiUser;
                case Role.OfficeProfiUser:
                    return Role.OfficeAdmin;
                case Role.OfficeAdmin:
                    return Role.OfficeAdmin;
                case Role.SuperAdmin:
                    return Role.OfficeAdmin;
                default:
                    return Role.Mandant;
            }
        }
    }
}

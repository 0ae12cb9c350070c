/*
 * Filter options for narrowing the mandant list by user assignment and the user list by mandant or
 * role.
 */
namespace ELNOVAN.UI.Management.Model
{
    public enum MandantUserFilterType
    {
        None,
        UnassociatedMandants,
        OnlyAssignedToMe,
        FilterByUser
    }

    public enum UserFilterType
    {
        All,
        OnlySameMandant,
        RoleSimpleUser,
        RoleMandant,
        RoleProfiUser
    }
}

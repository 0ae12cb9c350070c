/*
 * Wraps a Role and a display name as two bindable properties for a view. The two are independent:
 * setting Role does not fill RoleName, so whoever creates the instance through the empty
 * constructor has to assign both.
 */
using ELNOVAN.Common;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.CP.Management;



namespace ELNOVAN.UI.Management.ViewModels
{
    public class RoleViewModel : BindableBase
    {
        #region private Variables
        private Role _role;
        private string _roleName;
        #endregion
        #region Properties
        public Role Role
        {
            get
            {
                return _role;
            }
            set
            {
                Set(() => Role, ref _role, value);
            }
        }

        public string RoleName
        {
            get
            {
                return _roleName;
            }
            set
            {
                Set(() => RoleName, ref _roleName, value);
            }
        }

        #endregion

        public RoleViewModel()
        {

        }
    }
}

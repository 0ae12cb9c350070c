using ELNOVAN.Common;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.UI.Management.Model
{
    /// <summary>
    /// One licence of the edited user; it is stored as a user setting keyed by the licence type
    /// name with the value "True" or "False".
    /// </summary>
    public class UserLicenseModel : BindableBase
    {
        private bool isActive;

        public UserLicenseModel(UserLicenseType userLicenseType, string name, bool isActive)
        {
            UserLicenseType = userLicenseType;
            Name = name;
            this.isActive = isActive;
        }

        public UserLicenseType UserLicenseType { get; }

        public string Name { get; }

        public bool IsActive
        {
            get { return isActive; }
            set { Set(() => IsActive, ref isActive, value); }
        }
    }
}

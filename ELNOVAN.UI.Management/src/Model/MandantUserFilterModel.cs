using ELNOVAN.Common.Management;

namespace ELNOVAN.UI.Management.Model
{
    /// <summary>
    /// One entry of the user filter of the client list: the shown name, the filter type and, for
    /// FilterByUser, the user whose clients are listed.
    /// </summary>
    public class MandantUserFilterModel
    {
        public MandantUserFilterModel(string name, MandantUserFilterType filterType, User user = null)
        {
            Name = name;
            FilterType = filterType;
            User = user;
        }

        public string Name { get; }

        public MandantUserFilterType FilterType { get; }

        public User User { get; }
    }
}

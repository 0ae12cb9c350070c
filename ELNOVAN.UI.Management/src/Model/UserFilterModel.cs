namespace ELNOVAN.UI.Management.Model
{
    /// <summary>
    /// One entry of the filter presets of the user list: the shown name and the filter it applies.
    /// </summary>
    public class UserFilterModel
    {
        public UserFilterModel(string name, UserFilterType filterType)
        {
            Name = name;
            FilterType = filterType;
        }

        public string Name { get; }

        public UserFilterType FilterType { get; }
    }
}

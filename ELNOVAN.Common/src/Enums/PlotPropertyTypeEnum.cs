namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Types of plot properties
    /// </summary>
    public enum PlotPropertyTypeEnum
    {
        /// <summary>
        /// There is no member with value 0, so a default value matches none of these.
        /// </summary>
        Eigentum = 1,
        Zupacht = 2,
        InAustauschErhalten = 3,
        Vollpacht = 4,
    }
}

/*
 * Lists the selectable themes by name. The values are implicit, so Office2016 is 0 and
 * OfficeSilver is 13, and inserting a member renumbers every member after it.
 */
namespace ELNOVAN.Common
{
    /// <summary>
    /// Themes
    /// </summary>
    public enum ThemeNames
    {
        Office2016,
        Office2016Touch,
        Fluent,
        DorsaTo,
        Green,
        Material,
        Windows8Touch,
        Windows8,
        Windows7,
        Vista,
        Summer,
        OfficeBlack,
        OfficeBlue,
        OfficeSilver
    }
}

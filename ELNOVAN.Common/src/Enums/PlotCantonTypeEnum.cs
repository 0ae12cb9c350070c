namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Types of plot cantons
    /// </summary>
    public enum PlotCantonTypeEnum
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        CantonNotAusland = 0
    }
}

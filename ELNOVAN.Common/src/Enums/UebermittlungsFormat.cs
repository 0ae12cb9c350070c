namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Formats which can be exported
    /// </summary>
    public enum UebermittlungsFormat
    {
        /// <summary>
        /// ISO20022 is 0 and therefore the default.
        /// </summary>
        ISO20022,
        DTA,
        Giro800
    }
}

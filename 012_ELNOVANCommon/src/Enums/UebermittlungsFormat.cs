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

        // Formats the banking screens name; the names are stored as text (Hausbank.DtaTeilnehmer),
        // so each value has one name only.
        Default,
        Dta,
        Pain001Xml,
        Giro800,
        D
    }
}

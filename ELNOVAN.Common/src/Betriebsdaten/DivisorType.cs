namespace ELNOVAN.Common.Betriebsdaten
{
    /// <summary>
    /// Type of a divisor
    /// </summary>
    public enum DivisorType
    {
        /// <summary>
        /// None is 0; the other members have explicit, non-contiguous codes, so the values must be
        /// kept as they are.
        /// </summary>
        None,
        Flaeche = 1,
        Ln = 2,
        GveEigene = 3,
        GveTotalEigene = 4,
        Arbeitstage = 5,
        ArbeitskrafteinheitenTotal = 6,
        Verpflegungstage = 7,
        VerbrauchereinheitenTotal = 8,
        ErtragPflanzenbau = 9,
        ErtragTierhaltung = 10,
        GveAnwesend = 13,
        GveTotalAnwesend = 14,
        VerpflegungstageTotal = 17,
        GlobaldivisorBetrieb = 24,
        /// <summary>
        /// 99 is the code of a divisor that is set freely.
        /// </summary>
        FreierDivisor = 99,

        // Names used by the general information screen
        GVETotalEigene = GveTotalEigene,
        GVETotalAnwesend = GveTotalAnwesend,
        Arbeitskrafteinheiten = ArbeitskrafteinheitenTotal,
        Verbrauchereinheiten = VerbrauchereinheitenTotal,
        GlobalDivisorBetrieb = GlobaldivisorBetrieb,
        Divisor_V = GlobaldivisorBetrieb
    }

    /// <summary>
    /// Type of the divisor
    /// </summary>
    public enum DivisorArt
    {
        /// <summary>
        /// Global
        /// </summary>
        Global,
        /// <summary>
        /// Umfange
        /// </summary>
        Umfang,
        /// <summary>
        /// Leistungen
        /// </summary>
        Leistung,
        /// <summary>
        /// Frei
        /// </summary>
        Frei,

        // Names used by the farm data screens
        Size = Umfang,
        Performance = Leistung,
        Free = Frei
    }
}

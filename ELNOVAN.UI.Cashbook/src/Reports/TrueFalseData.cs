namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// Hilfsklasse zum Bereitstellen der Werte im Berichtsfilter
    /// </summary>
    public class TrueFalseData
    {
        /// <summary>
        /// Status für aktiv oder inaktiv
        /// </summary>
        public bool Aktiv { get; set; }
        /// <summary>
        /// Wahr oder Falsch für aktiv oder inaktiv
        /// </summary>
        public string TrueFalse { get; set; }


    }
}

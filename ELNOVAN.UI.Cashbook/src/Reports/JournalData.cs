/*
 * Plain data holder pairing a Buchung with description strings, a flag, a decimal Saldo and an ID;
 * it contains no logic or validation.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Cashbook.Reports
{
    public class JournalData
    {
        public ELNOVAN.Common.Buchung Buchung { get; set; }
        public string KontoDescription { get; set; }
        public string GegenkontoDescription { get; set; }
        public bool GegenkontoIsKontoFinanz { get; set; }
        public string CostUnitDescription { get; set; }
        public string VatCodeDescription { get; set; }
        /// <summary>
        /// Defaults to 0 until a caller assigns it; nothing here derives it from Buchung.
        /// </summary>
        public decimal Saldo { get; set; }
        public int ID { get; set; }
    }
}

/*
 * Holds one report row with a text value date, amount, currency code and a flag for a value date
 * moved to the next bank working day.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.UI.Banking.Reports
{
    public class PaymentsReportData
    {
        public string Valuta { get; set; }
        public string Begünstigter { get; set; }
        public string KontoInfo { get; set; }
        public decimal Betrag { get; set; }
        public string Währungscode { get; set; }
        public bool IsValutaChangedToNextBankWorkingDay { get; set; }
    }
}

/*
 * Turns the static Payments list into report rows, moving past execution dates to the next bank
 * working day when ChangeExecutionDate is set, and totals those rows per currency. Both static
 * members are shared by every instance and are read at each call.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Banking.ViewModels.KontoauszugDrucken;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ELNOVAN.UI.Banking.Reports
{
    public class ReportManager
    {
        public static bool ChangeExecutionDate = true;
        public static List<IPayment> Payments { get;set;}
        public IEnumerable<PaymentsReportData> GetPaymets()
        {
            var result = new List<PaymentsReportData>();
            // A null or empty list yields an empty result.
            if (Payments != null && Payments.Count> 0)
            {
                foreach (var payment in Payments)
                {
                    // Both Valuta and the flag test the date against the current time, so a date
                    // earlier today also counts as past.
                    result.Add(new PaymentsReportData()
                    {                    
                        Valuta = ChangeExecutionDate && payment.ExecutionDate < DateTime.Now ? DateTime.Now.GetNextBankwerktag().ToShortDateString() : payment.ExecutionDate.ToShortDateString(),                     
                        Betrag = payment.Amount,
                        Währungscode = payment.Currency,
                        Begünstigter = payment.PaymentAddress?.FullAddress,
                        KontoInfo = payment.PaymentInfo,
                        IsValutaChangedToNextBankWorkingDay= ChangeExecutionDate && payment.ExecutionDate < DateTime.Now
                    });
                }
            }
            return result;
        }

        public IEnumerable<PaymentsReportData> GetPaymetsGroups()
        {

            // Each currency gets one row, with summed Betrag and the payment count as text in
            // KontoInfo: EUR 10 and EUR 5 give 15 and "2".
            return GetPaymets().GroupBy(p=>p.Währungscode).Select(g => new PaymentsReportData()
            {
                Währungscode= g.Key,
                Betrag= g.Sum(w => w.Betrag),
                KontoInfo= g.Count().ToString()
            }).ToList();
        }

        public IEnumerable<Kontoauszug> GetKontoauszugs()
        {
            return KontoauszugDruckenViewModel.KontoauszugList;
        }
    }
}

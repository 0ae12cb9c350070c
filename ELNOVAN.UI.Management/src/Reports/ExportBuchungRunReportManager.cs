/*
 * Builds report data for one export run whose id arrives as a Guid string. GetData pairs the
 * current user's Mandant with the matching run and a file name. GetAllAccountEntries summarizes
 * the run's bookings per account. Both methods block synchronously on async calls and find the run
 * by scanning every export run returned for the current user. Guid.Parse throws when the id string
 * is not a valid Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Management.Reports
{
    public class ExportBuchungRunReportManager
    {
        public ExportBuchungRunReportData GetData(string exportBuchungRunId, string fileName)
        {
            CP.Management.Management managementManager = new CP.Management.Management();
            Mandant mandant = managementManager.GetMandant(SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current);
            // List.Find returns null when no run matches, so the returned data can then carry a
            // null run.
            ExportBuchungRun buchungsExportRun = managementManager.GetBuchungsExportDatesAsync(SecurityUserCache.Current).GetAwaiter().GetResult().Find(e => e.ExportBuchungRunId == Guid.Parse(exportBuchungRunId));

            ExportBuchungRunReportData data = new ExportBuchungRunReportData(mandant, buchungsExportRun, fileName);

            return data;
        }

        public List<ExportBuchungRunAccountEntriesSummarizedData> GetAllAccountEntries(string exportBuchungRunId)
        {
            CP.Cashbook.Cashbook cashbookManager = new CP.Cashbook.Cashbook();
            //weil alle Bewegungsbuchungen mit exportbuchungrunid = null bei der zusammenfassung nicht angezeigt werden sollen,
            //die Bewegungsbuchungen stehen auf Stunddifferenz durch FIFU, wird hier nach der ExportbuchungrunId gesucht.
            //Alle Buchungen mit exportbuchungrunid null sind keine sichtbaren Buchungen in der DATEV. (leerzeilen, geteilte und ungültige buchungen vom splitAlgo.)
            List<Buchung> buchungsList = cashbookManager.GetAccoungEntriesByExportRun(SecurityUserCache.Current, Guid.Parse(exportBuchungRunId));
            List<ExportBuchungRunAccountEntriesSummarizedData> exportBuchungRunAccountEntriesSummarized = new List<ExportBuchungRunAccountEntriesSummarizedData>();
            // Blocks until loading of the active nominal accounts finishes, before the loop below
            // looks accounts up.
            CacheHelper.LoadAllActiveNominalAccountsAsync().GetAwaiter().GetResult();
            ExportBuchungRun buchungsExportRun = new CP.Management.Management().GetBuchungsExportDatesAsync(SecurityUserCache.Current).GetAwaiter().GetResult().Find(e => e.ExportBuchungRunId == Guid.Parse(exportBuchungRunId));

            // Produces one summary row per distinct Konto value: three bookings on account 1200
            // and two on 1400 give two rows, with counts 3 and 2.
            foreach (IGrouping<string, Buchung> accountEntryGroup in buchungsList.GroupBy(a => a.Konto))
            {
                // Sum is the account's total balance up to the run's ToDate, not a sum over the
                // grouped bookings, and it costs one service call per account.
                decimal balance = cashbookManager.GetTotalBalanceAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID, buchungsExportRun.ToDate, accountEntryGroup.Key).GetAwaiter().GetResult();
                int accountEntriesCount = accountEntryGroup.Count();

                var nominalAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == accountEntryGroup.Key);

                // Falls back to the bare account number when no active nominal account matches, so
                // the name is "1200 Kasse" when one matches and "1200" otherwise.
                exportBuchungRunAccountEntriesSummarized.Add(new ExportBuchungRunAccountEntriesSummarizedData { AccountName = nominalAccount != null ? nominalAccount.KontoNr + " " + nominalAccount.Description : accountEntryGroup.Key, AccountEntriesCount = accountEntriesCount, Sum = balance });
            }

            return exportBuchungRunAccountEntriesSummarized;
        }
    }
}

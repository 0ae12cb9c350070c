using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.DialogService;

namespace ELNOVAN.UI.Banking.Tests
{
    // The host side of the tests: App.config maps IBanking to FakeBanking and ICashbook to FakeCashbook, and the
    // tests set DialogService.Current to FakeDialogService. Each re-implements its interface over the real class and answers only what the tests call.

    public class FakeBanking : CP.Banking.Banking, IBanking
    {
        public static List<Hausbank> Hausbanks = new List<Hausbank>();
        public static List<string> Imported = new List<string>();
        public static List<IPayment> Payments = new List<IPayment>();
        public static PaymentArchiveFilterBase LastFilter;
        public static List<Kontoauszug> Lines = new List<Kontoauszug>();
        public static List<ZahlungBuchung> Pending = new List<ZahlungBuchung>();
        public static string PendingKontoNr;

        public new List<Hausbank> GetAllHausbank(SecurityUser securityUser) => Hausbanks;

        public new Task<bool> ImportMt940Async(SecurityUser securityUser, string mt940Content, string fileName)
        {
            Imported.Add(mt940Content);
            return Task.FromResult(true);
        }

        public new Task<bool> ImportCamt053Async(SecurityUser securityUser, string camt053Content, string fileName)
        {
            Imported.Add(camt053Content);
            return Task.FromResult(true);
        }

        public new Task<List<Kontoauszug>> GetAllKontoabgleichAsync(SecurityUser securityUser, KontoabgleichBank bank, DateTime from, DateTime to)
        {
            return Task.FromResult(new List<Kontoauszug>(Lines));
        }

        public new List<ZahlungBuchung> GetAllZahlungBuchungByKontoNr(SecurityUser securityUser, string kontoNr, DateTime fromDate, DateTime toDate)
        {
            PendingKontoNr = kontoNr;
            return new List<ZahlungBuchung>(Pending);
        }

        public new Task<List<IPayment>> GetAllFilteredPaymentsAsync(SecurityUser securityUser, PaymentArchiveFilterBase filter, Hausbank hausbank = null)
        {
            LastFilter = filter;
            return Task.FromResult(new List<IPayment>(Payments));
        }
    }

    public class FakeCashbook : CP.Cashbook.Cashbook, ICashbook
    {
        public static List<Buchung> Ledger = new List<Buchung>();
        public static string SachkontoNr;

        public new List<Buchung> GetAccountEntries(SecurityUser securityUser, Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd, string sachkontoNr = null)
        {
            SachkontoNr = sachkontoNr;
            return new List<Buchung>(Ledger);
        }
    }

    public class FakeDialogService : WpfDialogService, IDialogService
    {
        public List<string> FilesToOpen;
        public List<string> Alerts = new List<string>();

        public new List<string> OpenFilesDialog(string title, string fileName, string defaultExt, string filter, int filterIndex)
        {
            return FilesToOpen;
        }

        public new void Alert(string message, string titel, bool isHtml = false)
        {
            Alerts.Add(message);
        }
    }
}

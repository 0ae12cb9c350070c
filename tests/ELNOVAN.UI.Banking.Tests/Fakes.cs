/*
 * Stands in for the banking, cashbook, accounting and management services, and for the dialog
 * service, in the banking UI tests. The service fakes keep their canned answers and everything
 * they receive in public static fields. A test fills the answers before it drives a view model and
 * reads the recorded calls afterwards. Because the fields are static, their contents carry over
 * from one test to the next unless a test resets them. Each method declared with new is the one
 * the re-listed interface maps to, so calls through the interface reach it; the interface's other
 * members still run on the base class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.DialogService;

namespace ELNOVAN.UI.Banking.Tests
{
    // The host side of the tests: App.config maps IBanking, ICashbook, IAccounting and IManagement to the fakes below, and the
    // tests set DialogService.Current to FakeDialogService. Each re-implements its interface over the real class and answers only what the tests call.

    public class FakeBanking : CP.Banking.Banking, IBanking
    {
        /// <summary>
        /// Handed back as the same list, not a copy, so the caller sees any later change a test
        /// makes to it.
        /// </summary>
        public static List<Hausbank> Hausbanks = new List<Hausbank>();
        /// <summary>
        /// The raw content of every MT940 and CAMT.053 import, in call order; both import methods
        /// append here.
        /// </summary>
        public static List<string> Imported = new List<string>();
        public static List<IPayment> Payments = new List<IPayment>();
        /// <summary>
        /// The filter of the latest archive query, kept so a test can check what the view model
        /// asked for.
        /// </summary>
        public static PaymentArchiveFilterBase LastFilter;
        // When set, the archive query fails with it, as on a server or network error.
        public static Exception FilterError;
        public static List<Kontoauszug> Lines = new List<Kontoauszug>();
        public static List<ZahlungBuchung> Pending = new List<ZahlungBuchung>();
        /// <summary>
        /// The account number of the latest pending-bookings query.
        /// </summary>
        public static string PendingKontoNr;
        /// <summary>
        /// Every booking passed to SaveZahlungBuchungAsync, in call order; each booking is returned
        /// unchanged.
        /// </summary>
        public static List<ZahlungBuchung> Saved = new List<ZahlungBuchung>();

        public new List<Hausbank> GetAllHausbank(SecurityUser securityUser) => Hausbanks;

        /// <summary>
        /// Always reports success and ignores the file name.
        /// </summary>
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
            // Returns a copy, so the view model can change its list without altering Lines; the
            // bank and date range are ignored.
            return Task.FromResult(new List<Kontoauszug>(Lines));
        }

        public new List<ZahlungBuchung> GetAllZahlungBuchungByKontoNr(SecurityUser securityUser, string kontoNr, DateTime fromDate, DateTime toDate)
        {
            PendingKontoNr = kontoNr;
            return new List<ZahlungBuchung>(Pending);
        }

        public new Task<ZahlungBuchung> SaveZahlungBuchungAsync(SecurityUser securityUser, ZahlungBuchung zahlungBuchung, ZahlungsArt? paymentType = null, Guid? zahlungID = null, Guid? kontoabgleichId = null)
        {
            Saved.Add(zahlungBuchung);
            return Task.FromResult(zahlungBuchung);
        }

        public new Task<List<IPayment>> GetAllFilteredPaymentsAsync(SecurityUser securityUser, PaymentArchiveFilterBase filter, Hausbank hausbank = null)
        {
            LastFilter = filter;
            // Checked after LastFilter is set, so a failing query still records its filter.
            if (FilterError != null)
            {
                // Returns a faulted task instead of throwing, so the exception surfaces where the
                // caller awaits it.
                return Task.FromException<List<IPayment>>(FilterError);
            }
            return Task.FromResult(new List<IPayment>(Payments));
        }
    }

    public class FakeCashbook : CP.Cashbook.Cashbook, ICashbook
    {
        public static List<Buchung> Ledger = new List<Buchung>();
        /// <summary>
        /// The account number filter of the latest ledger query, null when the caller passed none.
        /// </summary>
        public static string SachkontoNr;

        public new List<Buchung> GetAccountEntries(SecurityUser securityUser, Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd, string sachkontoNr = null)
        {
            SachkontoNr = sachkontoNr;
            return new List<Buchung>(Ledger);
        }
    }

    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        // When set, every saved entry comes back with this business error.
        public static string Error;

        /// <summary>
        /// Without Error, the entry comes back as given with no business error added, as after a
        /// successful save.
        /// </summary>
        public new Task<Buchung> SaveAccountEntryAsync(Buchung buchung, SecurityUser securityUser, bool showAccountKind, bool showCostUnit, bool showVatCode, bool checkOnly = false)
        {
            if (Error != null)
            {
                // The error is filed under the key Konto and replaces any earlier list at that
                // key.
                buchung.BusinessErrors["Konto"] = new List<string> { Error };
            }
            return Task.FromResult(buchung);
        }
    }

    public class FakeManagement : CP.Management.Management, IManagement
    {
        public static List<MandantSetting> Settings = new List<MandantSetting>();
        public static List<MandantSetting> Saved = new List<MandantSetting>();

        /// <summary>
        /// Returns the shared list itself and ignores the year, so every year sees the same
        /// settings.
        /// </summary>
        public new List<MandantSetting> GetMandantSettings(SecurityUser securityUser, int? year) => Settings;

        public new Task<bool> SaveMandantSettingsAsync(List<MandantSetting> mandantSettings, SecurityUser securityUser)
        {
            // Appends rather than replaces, so settings from repeated saves pile up in Saved.
            Saved.AddRange(mandantSettings);
            return Task.FromResult(true);
        }
    }

    public class FakeDialogService : WpfDialogService, IDialogService
    {
        /// <summary>
        /// The paths the open dialog returns; left null unless a test sets it.
        /// </summary>
        public List<string> FilesToOpen;
        public List<string> Alerts = new List<string>();

        public new List<string> OpenFilesDialog(string title, string fileName, string defaultExt, string filter, int filterIndex)
        {
            return FilesToOpen;
        }

        public new void Alert(string message, string titel, bool isHtml = false)
        {
            // Only the message is kept; the title and the HTML flag are dropped.
            Alerts.Add(message);
        }
    }
}

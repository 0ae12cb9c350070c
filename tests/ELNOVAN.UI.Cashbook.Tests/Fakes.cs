/*
 * Stands in for the accounting and cashbook services, and for the dialog service, in the cashbook
 * UI tests. Tests fill the static lists and the Balances dictionary as the server's data before a
 * view model loads. Afterwards they read Saved, Deleted and SavedCostUnits, plus the dialog's
 * Filters and AlertTitles, to see what was sent. The getters return new lists, so adding or
 * removing items in the UI leaves the static lists alone. Only bookings are also cloned one by
 * one, so editing a loaded booking leaves Entries unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.DialogService;

namespace ELNOVAN.UI.Cashbook.Tests
{
    // The host side of the tests: App.config maps the services to these, and the tests set DialogService.Current to
    // FakeDialogService. Each re-implements its interface over the real class and answers only what the tests call.

    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        public static List<Sachkonto> NominalAccounts = new List<Sachkonto>();

        public new List<Sachkonto> GetNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true) => new List<Sachkonto>(NominalAccounts);

        public static List<Kostenkonto> CostUnits = new List<Kostenkonto>();

        public new List<Kostenkonto> GetCostUnits(Guid mandantID, bool loadOnlyActiveCostUnits = true)
        {
            // The list is new, but the cost unit objects are the same ones on every load, so
            // ResetChanges is called on each of them before they are returned.
            CostUnits.ForEach(c => c.ResetChanges());
            return new List<Kostenkonto>(CostUnits);
        }

        /// <summary>
        /// Returns no VAT codes at all, on every call.
        /// </summary>
        public new List<Mehrwertsteuer> GetVatCodes(Guid mandantID, bool loadOnlyActiveVatCodes = true) => new List<Mehrwertsteuer>();
    }

    /// <summary>
    /// The client's bookings, finance accounts, opening balances and booking templates on the server.
    /// </summary>
    public class FakeCashbook : CP.Cashbook.Cashbook, ICashbook
    {
        public static List<Buchung> Entries = new List<Buchung>();
        public static List<Sachkonto> FinancialAccounts = new List<Sachkonto>();
        /// <summary>
        /// The balance per account number; an account missing from it gets a balance of 0.
        /// </summary>
        public static Dictionary<string, decimal> Balances = new Dictionary<string, decimal>();
        public static List<BuchungVorlage> Stored = new List<BuchungVorlage>();
        public static List<BuchungVorlage> Saved = new List<BuchungVorlage>();
        public static List<BuchungVorlage> Deleted = new List<BuchungVorlage>();
        /// <summary>
        /// The list from the latest SaveCostUnits call, held by reference; null until that call is
        /// made.
        /// </summary>
        public static List<Kostenkonto> SavedCostUnits;

        /// <summary>
        /// Each booking is cloned, so Entries stays as the test set it even when the view model
        /// edits what it loaded.
        /// </summary>
        public new List<Buchung> GetAccountEntries(SecurityUser securityUser, Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd, string sachkontoNr = null) =>
            Entries.Select(e => (Buchung)e.Clone()).ToList();

        public new List<Sachkonto> GetFinancialAccounts(Guid mandantID, DateTime accountingDateBegin, bool showOnlyUsedAccounts = true) => new List<Sachkonto>(FinancialAccounts);

        /// <summary>
        /// The date is ignored, so an account has the same balance for any cut-off date.
        /// </summary>
        public new Task<decimal> GetTotalBalanceAsync(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr) =>
            Task.FromResult(Balances.TryGetValue(sachkontoNr, out var balance) ? balance : 0m);

        public new List<BuchungVorlage> GetBookingTemplates(Guid mandantID) => new List<BuchungVorlage>(Stored);

        public new BuchungVorlage SaveBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            // The template is recorded and returned exactly as given.
            Saved.Add(bookingTemplate);
            return bookingTemplate;
        }

        public new bool SaveCostUnits(List<Kostenkonto> costUnits)
        {
            SavedCostUnits = costUnits;
            return true;
        }

        public new bool DeleteBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            Deleted.Add(bookingTemplate);
            return true;
        }
    }

    public class FakeDialogService : WpfDialogService, IDialogService
    {
        /// <summary>
        /// The path that both file dialogs return; null unless a test sets it.
        /// </summary>
        public string File;
        public readonly List<string> AlertTitles = new List<string>();

        /// <summary>
        /// Every confirmation is answered yes, so code behind a confirm prompt always runs.
        /// </summary>
        public new bool Confirm(string message, string title, string okButtonContent = null, string cancelButtonContent = null, bool isHtml = false) => true;

        public readonly List<string> Filters = new List<string>();

        public new string SaveFileDialog(string title, string fileName, string defaultExt, string filter, int filterIndex = 1)
        {
            // Records the default extension and the filter joined by a space; for example, "csv"
            // and "CSV|*.csv" give "csv CSV|*.csv".
            Filters.Add(defaultExt + " " + filter);
            return File;
        }

        public new string OpenFileDialog(string title, string fileName, string defaultExt, string filter, int filterIndex = 1)
        {
            Filters.Add(defaultExt + " " + filter);
            return File;
        }

        public new void Alert(string message, string titel, bool isHtml = false)
        {
            // Only the title is recorded, so tests tell alerts apart by their titles.
            AlertTitles.Add(titel);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog;

namespace ELNOVAN.UI.Controlling.Tests
{
    // The host side of the tests: App.config maps the services to these, and the tests set DialogService.Current to
    // FakeDialogService. Each re-implements its interface over the real class and answers only what the tests call.

    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        /// <summary>
        /// Returns a new empty list on each call, whatever client or flag is passed.
        /// </summary>
        public new List<Sachkonto> GetNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true) => new List<Sachkonto>();

        public new List<Kostenkonto> GetCostUnits(Guid mandantID, bool loadOnlyActiveCostUnits = true) => new List<Kostenkonto>();

        public new List<Mehrwertsteuer> GetVatCodes(Guid mandantID, bool loadOnlyActiveVatCodes = true) => new List<Mehrwertsteuer>();
    }

    public class FakeBanking : CP.Banking.Banking, IBanking
    {
        public new List<Zahlungsverbindung> GetAllZahlungsverbindung(SecurityUser securityUser) => new List<Zahlungsverbindung>();

        /// <summary>
        /// Task.FromResult gives a task that has already completed.
        /// </summary>
        public new Task<List<QrPaymentAddress>> GetAllQrPaymentAddressesAsync(SecurityUser securityUser, bool loadInactive = false) => Task.FromResult(new List<QrPaymentAddress>());
    }

    /// <summary>
    /// The client's booking templates on the server: Stored is what GetBookingTemplates returns.
    /// </summary>
    public class FakeCashbook : CP.Cashbook.Cashbook, ICashbook
    {
        public static List<BuchungVorlage> Stored = new List<BuchungVorlage>();
        public static List<BuchungVorlage> Saved = new List<BuchungVorlage>();
        public static List<BuchungVorlage> Deleted = new List<BuchungVorlage>();

        /// <summary>
        /// Returns a copy of Stored, so a caller that adds or removes items leaves Stored as it is;
        /// the template objects themselves are shared.
        /// </summary>
        public new List<BuchungVorlage> GetBookingTemplates(Guid mandantID) => new List<BuchungVorlage>(Stored);

        /// <summary>
        /// Logs the template and hands back the same instance unchanged.
        /// </summary>
        public new BuchungVorlage SaveBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            Saved.Add(bookingTemplate);
            return bookingTemplate;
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
        /// Both file dialogs return this path; if it is left null, they return null.
        /// </summary>
        public string File;
        public readonly List<string> AlertTitles = new List<string>();

        public new bool Confirm(string message, string title, string okButtonContent = null, string cancelButtonContent = null, bool isHtml = false) => true;

        /// <summary>
        /// Counts the ConfirmOrCancel calls, each of which is answered with Cancel.
        /// </summary>
        public int Questions;

        public new ConfirmOrCancelDialogResult ConfirmOrCancel(string message, string titel, bool isHtml = false, string yesButtonString = null, string noButtonString = null, string cancelButtonString = null)
        {
            Questions++;
            return ConfirmOrCancelDialogResult.Cancel;
        }

        /// <summary>
        /// Gets one entry per file dialog: the default extension, a space, then the filter.
        /// </summary>
        public readonly List<string> Filters = new List<string>();

        public new string SaveFileDialog(string title, string fileName, string defaultExt, string filter, int filterIndex = 1)
        {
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
            AlertTitles.Add(titel);
        }
    }
}

/*
 * Provides the cashbook operations locally by passing each call to an ICashbook that Unity
 * resolves from the application configuration. Each synchronous method builds a fresh
 * ServiceFactory, asks it for the cashbook service and returns that service's result unchanged, so
 * no state is kept between calls. The async methods either await the resolved service's own async
 * method or wrap one of this class's synchronous methods in Task.Run. Callers therefore get
 * whatever the configured implementation returns or throws, including null results and exceptions.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.ServiceInterface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELNOVAN.CP.Cashbook
{
    public class Cashbook : ICashbook
    {
        #region Financial and nominal accounts

        public List<Sachkonto> GetFinancialAccounts(Guid mandantID, DateTime accountingDateBegin,
                bool showOnlyUsedAccounts = true)
        {
            // A new factory, and with it a new container that loads the configuration again, is
            // built on every call, and the methods below repeat this pattern, so a container is
            // never shared between calls.
            ServiceFactory sf = new ServiceFactory();
            // showOnlyUsedAccounts is true when the caller leaves it out, and the value is passed
            // on as given.
            return sf.GetCashbookService().GetFinancialAccounts(mandantID, accountingDateBegin, showOnlyUsedAccounts);
        }

        public List<Sachkonto> GetUsedNonFinancialAccounts(Guid mandantID, DateTime accountingDateBegin,
                DateTime accountingDateEnd)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().GetUsedNonFinancialAccounts(mandantID, accountingDateBegin, accountingDateEnd);
        }

        #endregion

        #region Account entries

        /// <summary>
        /// sachkontoNr can be left out only when the call goes through a reference typed as
        /// Cashbook, because C# takes default argument values from the declaration the caller
        /// compiles against.
        /// </summary>
        public List<Buchung> GetAccountEntries(SecurityUser securityUser, Guid mandantID, DateTime accountingDateBegin,
                DateTime accountingDateEnd, string sachkontoNr = null)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().GetAccountEntries(securityUser, mandantID, accountingDateBegin,
                accountingDateEnd, sachkontoNr);
        }

        public List<Buchung> GetAccoungEntriesByExportRun(SecurityUser securityUser, Guid exportBuchungRunId)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().GetAccoungEntriesByExportRun(securityUser, exportBuchungRunId);
        }

        /// <summary>
        /// Async form of GetAccountEntries, which already narrows to one account when sachkontoNr
        /// is given.
        /// </summary>
        public async Task<List<Buchung>> GetAccountEntriesBySachkontoAsync(SecurityUser securityUser, Guid mandantID, DateTime accountingDateBegin,
                DateTime accountingDateEnd, string sachkontoNr)
        {
            // Task.Run moves the blocking GetAccountEntries call onto a thread-pool thread,
            // including the factory and container it builds, and any exception it throws is
            // rethrown at this await.
            return await Task.Run(() => GetAccountEntries(securityUser, mandantID, accountingDateBegin, accountingDateEnd, sachkontoNr));
        }

        #endregion

        #region Booking templates

        public async Task<List<BuchungVorlage>> FindBookingTemplatesAsync(SecurityUser securityUser, ZahlungsArt paymentType,
                Guid zahlungsverbindungId, string zugunstenVonKonto, string teilnehmernummer)
        {
            ServiceFactory sf = new ServiceFactory();
            // Unlike the Task.Run wrappers further down, this awaits the resolved service's own
            // asynchronous method, so nothing extra is queued to the thread pool here; resolving
            // the service still runs synchronously first.
            return await sf.GetCashbookService().FindBookingTemplatesAsync(securityUser, paymentType, zahlungsverbindungId,
                zugunstenVonKonto, teilnehmernummer);
        }

        public List<BuchungVorlage> FindBookingTemplatesByRegex(SecurityUser securityUser,
                string buchungstext, string zusatzText)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().FindBookingTemplatesByRegex(securityUser, buchungstext, zusatzText);
        }

        #endregion

        #region Ledger exports

        public bool SaveNominalAccounts(List<Sachkonto> nominalAccounts)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().SaveNominalAccounts(nominalAccounts);
        }

        public bool SaveCostUnits(List<Kostenkonto> costUnits)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().SaveCostUnits(costUnits);
        }

        public bool SaveVatCodes(List<Mehrwertsteuer> vatCodes)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().SaveVatCodes(vatCodes);
        }

        public async Task<decimal> GetTotalBalanceAsync(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr)
        {
            ServiceFactory sf = new ServiceFactory();
            // Awaits the resolved service's own asynchronous balance call, and untilDate and
            // sachkontoNr are passed on unchanged.
            return await sf.GetCashbookService().GetTotalBalanceAsync(securityUser, mandantID, untilDate, sachkontoNr);
        }

        public decimal GetTotalBalanceFirstDay(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr)
        {
            ServiceFactory sf = new ServiceFactory();
            // The synchronous counterpart takes the same four arguments as GetTotalBalanceAsync
            // and returns the resolved service's decimal unchanged.
            return sf.GetCashbookService().GetTotalBalanceFirstDay(securityUser, mandantID, untilDate, sachkontoNr);
        }

        /// <summary>
        /// Each of these three checks passes the mandant and the date range to the resolved service
        /// and returns its list of strings as received, so the service decides what the strings are
        /// and whether the list can be empty or null.
        /// </summary>
        public List<string> HasUnknownAccountInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().HasUnknownAccountInAccountEntries(securityUser, mandantId, fromDate, toDate);
        }
        public List<string> HasUnknownCostUnitInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().HasUnknownCostUnitInAccountEntries(securityUser, mandantId, fromDate, toDate);
        }
        public List<string> HasUnknownVatCodeInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().HasUnknownVatCodeInAccountEntries(securityUser, mandantId, fromDate, toDate);
        }

        #endregion

        public List<BuchungVorlage> GetBookingTemplates(Guid mandantID)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().GetBookingTemplates(mandantID);
        }

        public BuchungVorlage SaveBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().SaveBookingTemplate(bookingTemplate, securityUser);
        }

        public bool DeleteBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().DeleteBookingTemplate(bookingTemplate, securityUser);
        }

        public List<BuchungVorlage> GetBookingTemplatesWithRegex(Guid mandantID)
        {
            ServiceFactory sf = new ServiceFactory();
            return sf.GetCashbookService().GetBookingTemplatesWithRegex(mandantID);
        }

        /// <summary>
        /// Async forms of GetBookingTemplates, SaveBookingTemplate and DeleteBookingTemplate, with
        /// the SecurityUser first.
        /// </summary>
        public async Task<List<BuchungVorlage>> GetAllBookingTemplatesAsync(SecurityUser securityUser, Guid mandantID)
        {
            // Runs the synchronous lookup on a thread-pool thread, and the awaited result is the
            // same list GetBookingTemplates returns.
            return await Task.Run(() => GetBookingTemplates(mandantID));
        }

        public async Task<BuchungVorlage> SaveBookingTemplateAsync(SecurityUser securityUser, BuchungVorlage bookingTemplate)
        {
            // The arguments are put back into the synchronous method's order, template first and
            // user second.
            return await Task.Run(() => SaveBookingTemplate(bookingTemplate, securityUser));
        }

        public async Task<bool> DeleteBookingTemplateAsync(SecurityUser securityUser, BuchungVorlage bookingTemplate)
        {
            // The same argument reordering applies to the delete call.
            return await Task.Run(() => DeleteBookingTemplate(bookingTemplate, securityUser));
        }
    }
}

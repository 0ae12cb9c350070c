/*
 * Acts as a client-side ICashbook that sends every call over a WCF channel to a remote cashbook
 * service. The constructor opens the channel once from the endpoint configuration. Each method
 * then passes its arguments to that channel unchanged and returns the reply, so all calls on one
 * proxy share the same channel. Faults and communication errors from the channel reach the caller
 * directly, because nothing here catches them.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.ServiceInterface;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ELNOVAN.CP.Cashbook.Proxy
{
    public class CashbookProxy : ICashbook
    {
        /// <summary>
        /// The channel is created in the constructor and used by every method, and it is never
        /// reassigned after that.
        /// </summary>
        private ICashbook service;

        public CashbookProxy()
        {
            // The endpoint name "*" tells WCF to use the client endpoint configured for the
            // ICashbook contract instead of naming one, so construction fails if the configuration
            // has no matching endpoint.
            ChannelFactory<ICashbook> factory = new ChannelFactory<ICashbook>("*");
            // Only the channel is kept, and the factory goes out of scope after this line.
            service = factory.CreateChannel();
        }

        #region Financial and nominal accounts

        public List<Sachkonto> GetFinancialAccounts(Guid mandantID, DateTime accountingDateBegin,
                bool showOnlyUsedAccounts = true)
        {
            // showOnlyUsedAccounts defaults to true here, matching Cashbook.
            return service.GetFinancialAccounts(mandantID, accountingDateBegin, showOnlyUsedAccounts);
        }

        public List<Sachkonto> GetUsedNonFinancialAccounts(Guid mandantID, DateTime accountingDateBegin,
                DateTime accountingDateEnd)
        {
            return service.GetUsedNonFinancialAccounts(mandantID, accountingDateBegin, accountingDateEnd);
        }

        #endregion

        #region Account entries

        /// <summary>
        /// Unlike Cashbook, sachkontoNr has no default here, so callers holding a CashbookProxy
        /// must pass it, even if only as null.
        /// </summary>
        public List<Buchung> GetAccountEntries(SecurityUser securityUser, Guid mandantID, DateTime accountingDateBegin,
                DateTime accountingDateEnd, string sachkontoNr)
        {
            return service.GetAccountEntries(securityUser, mandantID, accountingDateBegin,
                accountingDateEnd, sachkontoNr);
        }

        public List<Buchung> GetAccoungEntriesByExportRun(SecurityUser securityUser, Guid exportBuchungRunId)
        {
            return service.GetAccoungEntriesByExportRun(securityUser, exportBuchungRunId);
        }

        #endregion

        #region Booking templates

        public async Task<List<BuchungVorlage>> FindBookingTemplatesAsync(SecurityUser securityUser, ZahlungsArt paymentType,
                Guid zahlungsverbindungId, string zugunstenVonKonto, string teilnehmernummer)
        {
            // The await finishes when the channel's asynchronous call returns, and the list is
            // passed through unchanged.
            return await service.FindBookingTemplatesAsync(securityUser, paymentType, zahlungsverbindungId,
                zugunstenVonKonto, teilnehmernummer);
        }

        public List<BuchungVorlage> FindBookingTemplatesByRegex(SecurityUser securityUser,
                string buchungstext, string zusatzText)
        {
            return service.FindBookingTemplatesByRegex(securityUser, buchungstext, zusatzText);
        }

        #endregion

        #region Ledger exports

        public bool SaveNominalAccounts(List<Sachkonto> nominalAccounts)
        {
            return service.SaveNominalAccounts(nominalAccounts);
        }

        public bool SaveCostUnits(List<Kostenkonto> costUnits)
        {
            return service.SaveCostUnits(costUnits);
        }

        public bool SaveVatCodes(List<Mehrwertsteuer> vatCodes)
        {
            return service.SaveVatCodes(vatCodes);
        }

        public async Task<decimal> GetTotalBalanceAsync(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr)
        {
            return await service.GetTotalBalanceAsync(securityUser, mandantID, untilDate, sachkontoNr);
        }

        public decimal GetTotalBalanceFirstDay(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr)
        {
            return service.GetTotalBalanceFirstDay(securityUser, mandantID, untilDate, sachkontoNr);
        }

        /// <summary>
        /// These three checks send the mandant and the date range over the channel and return the
        /// service's list of strings as received.
        /// </summary>
        public List<string> HasUnknownAccountInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
        {
            return service.HasUnknownAccountInAccountEntries(securityUser, mandantId, fromDate, toDate);
        }
        public List<string> HasUnknownCostUnitInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
        {
            return service.HasUnknownCostUnitInAccountEntries(securityUser, mandantId, fromDate, toDate);
        }
        public List<string> HasUnknownVatCodeInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
        {
            return service.HasUnknownVatCodeInAccountEntries(securityUser, mandantId, fromDate, toDate);
        }
        #endregion

        public List<BuchungVorlage> GetBookingTemplates(Guid mandantID)
        {
            return service.GetBookingTemplates(mandantID);
        }

        public BuchungVorlage SaveBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            // The template calls here forward over the same channel with the template first and
            // the user second.
            return service.SaveBookingTemplate(bookingTemplate, securityUser);
        }

        public bool DeleteBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            return service.DeleteBookingTemplate(bookingTemplate, securityUser);
        }

        public List<BuchungVorlage> GetBookingTemplatesWithRegex(Guid mandantID)
        {
            return service.GetBookingTemplatesWithRegex(mandantID);
        }
    }
}

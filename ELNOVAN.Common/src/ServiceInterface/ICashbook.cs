/*
 * Declares the WCF service contract for cashbook accounting: reading Sachkonto accounts and
 * Buchung entries for a mandant and date range, finding and saving BuchungVorlage templates,
 * saving account, cost unit and VAT code lists, computing balances, and listing codes in entries
 * that the service does not know. Only some operations take a SecurityUser; the account and
 * template lookups take just a mandantID.
 */
using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.Common.ServiceInterface
{
    [ServiceContract]
    public interface ICashbook
    {
        /// <summary>
        /// Used accounts only are returned unless showOnlyUsedAccounts is passed as false.
        /// </summary>
        [OperationContract]
        List<Sachkonto> GetFinancialAccounts(Guid mandantID, DateTime accountingDateBegin, bool showOnlyUsedAccounts = true);

        [OperationContract]
        List<Sachkonto> GetUsedNonFinancialAccounts(Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd);
        
        [OperationContract]
        List<Buchung> GetAccountEntries(SecurityUser securityUser, Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd, string sachkontoNr = null);

        [OperationContract]
        List<Buchung> GetAccoungEntriesByExportRun(SecurityUser securityUser, Guid exportBuchungRunId);

        [OperationContract]
        List<BuchungVorlage> GetBookingTemplates(Guid mandantID);

        [OperationContract]
        List<BuchungVorlage> GetBookingTemplatesWithRegex(Guid mandantID);

        /// <summary>
        /// Templates can be found either by payment fields here or by matching booking and extra
        /// text in FindBookingTemplatesByRegex below.
        /// </summary>
        [OperationContract]
        Task<List<BuchungVorlage>> FindBookingTemplatesAsync(SecurityUser securityUser, ZahlungsArt paymentType, Guid zahlungsverbindungId, string zugunstenVonKonto, string teilnehmernummer);

        [OperationContract]
        List<BuchungVorlage> FindBookingTemplatesByRegex(SecurityUser securityUser, string buchungstext, string zusatzText);

        [OperationContract]
        bool SaveNominalAccounts(List<Sachkonto> nominalAccounts);

        [OperationContract]
        bool SaveCostUnits(List<Kostenkonto> costUnits);
        
        [OperationContract]
        bool SaveVatCodes(List<Mehrwertsteuer> vatCodes);
        
        /// <summary>
        /// SaveBookingTemplate and DeleteBookingTemplate take the SecurityUser last, unlike the
        /// other operations that take one.
        /// </summary>
        [OperationContract]
        BuchungVorlage SaveBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser);
        
        [OperationContract]
        bool DeleteBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser);
        
        [OperationContract]
        Task<decimal> GetTotalBalanceAsync(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr);

        [OperationContract]
        decimal GetTotalBalanceFirstDay(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr);

        /// <summary>
        /// These three checks return lists of strings, not a bool, for the given mandant and date
        /// range.
        /// </summary>
        [OperationContract]
        List<string> HasUnknownAccountInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate);

        [OperationContract]
        List<string> HasUnknownCostUnitInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate);

        [OperationContract]
        List<string> HasUnknownVatCodeInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate);
    }
}

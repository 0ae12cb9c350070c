using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.NovaPrivateService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.CP.Banking
{
    ///<summary>
    /// A common banking service for banking management. 
    /// The service is configured to be a WCF using a factory (ServiceFactory) using a factory pattern.
    /// Please refer to the ServiceFactory.cs. Banking service enables user to manage(eg.View, Add, Edit, Delete) Bankenstamm and HausBank.
    /// </summary>
    public class Banking : ELNOVAN.Common.ServiceInterface.IBanking
    {
        #region IBanking Members

        /// <summary>
        /// Gets the list of all Hausbank
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <returns>List<Hausbank>.</returns>
        public List<ELNOVAN.Common.Banking.Hausbank> GetAllHausbank(ELNOVAN.Common.SecurityUser securityUser)
        {
            // Each call builds a new ServiceFactory, but the Unity container behind it is static
            // and loaded only once, so the factory itself costs little. The real work is done by
            // whatever IBanking is mapped to in the configuration. This method adds no checks,
            // filtering or caching of its own.
            ServiceFactory serviceFactory = new ServiceFactory();
            // The result is passed back unchanged, so an empty list or null from the resolved
            // service reaches the caller as it is.
            return serviceFactory.GetBankingService().GetAllHausbank(securityUser);
        }

        /// <summary>
        /// Gets the hausbank.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="hausbankId">The hausbank id.</param>
        /// <returns>Hausbank.</returns>
        public ELNOVAN.Common.Banking.Hausbank GetHausbank(ELNOVAN.Common.SecurityUser securityUser, Guid hausbankId)
        {
            // Resolving on every call means the lifetime of the IBanking instance is decided by
            // the Unity registration in the configuration, not by this class.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetHausbank(securityUser, hausbankId);
        }

        /// <summary>
        /// Saves the hausbank.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns>Hausbank.</returns>
        public ELNOVAN.Common.Banking.Hausbank SaveHausbank(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.Hausbank hausbank)
        {
            // The returned Hausbank comes from the resolved service. Callers should use it rather
            // than the object they passed in, since the service may set fields such as the id.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().SaveHausbank(securityUser, hausbank);
        }

        /// <summary>
        /// Updates the hausbank.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns><c>true</c> if [is saved] [the specified hausbank]; otherwise, <c>false</c>.</returns>
        public bool UpdateHausbank(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.Hausbank hausbank)
        {
            // Unlike SaveHausbank, this returns only a flag. Its meaning is set by the resolved
            // service.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().UpdateHausbank(securityUser, hausbank);
        }

        /// <summary>
        /// Deletes the hausbank.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="hausbankId">The hausbank id.</param>
        /// <returns><c>true</c> if Hausbank has no child data and can be deleted <c>false</c> if Hausbank cannot be deleted.</returns>
        public bool DeleteHausbank(ELNOVAN.Common.SecurityUser securityUser, Guid hausbankId)
        {
            // The flag is passed through unchanged. Per the summary above, false means the
            // Hausbank could not be deleted.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().DeleteHausbank(securityUser, hausbankId);
        }

        /// <summary>
        /// Gets all bankenstamm.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="bankGroupId">The bank group id.</param>
        /// <returns>List<Bankenstamm>.</returns>
        public List<ELNOVAN.Common.Banking.Bankenstamm> GetAllBankenstamm(ELNOVAN.Common.SecurityUser securityUser, string searchPattern, int pageSize, int pageIndex, int bankGroupId)
        {
            // The paging arguments pageSize, pageIndex and bankGroupId are forwarded without range
            // checks. Zero or negative values reach the resolved service unchanged.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetAllBankenstamm(securityUser, searchPattern, pageSize, pageIndex, bankGroupId);
        }

        /// <summary>
        /// Gets the bankenstamm count.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="bankGroupId">Id of the bank group.</param>
        /// <returns>Int.</returns>
        public int GetBankenstammCount(ELNOVAN.Common.SecurityUser securityUser, string searchPattern, int pageSize, int pageIndex, int bankGroupId)
        {
            // This takes the same arguments as GetAllBankenstamm, so a count and its page stay
            // consistent only if callers pass the same searchPattern and bankGroupId to both.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetBankenstammCount(securityUser, searchPattern, pageSize, pageIndex, bankGroupId);
        }

        /// <summary>
        /// Gets the index of the bankenstamm page.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="bankenstammId">The BankenstammId.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="bankGroupId">The bank group id.</param>
        /// <returns>Int.</returns>
        public int GetBankenstammPageIndex(ELNOVAN.Common.SecurityUser securityUser, int bankenstammId, string searchPattern, int pageSize, int bankGroupId)
        {
            // The returned index relies on the same searchPattern, pageSize and bankGroupId that
            // will be used for GetAllBankenstamm. Changing any of them between the two calls can
            // point to a different page.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetBankenstammPageIndex(securityUser, bankenstammId, searchPattern, pageSize, bankGroupId);
        }

        /// <summary>
        /// Gets the bankenstamm.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="clearingNumber">The clearing number.</param>
        /// <param name="filialId">The filial identifier.</param>
        /// <returns>Bankenstamm.</returns>
        public ELNOVAN.Common.Banking.Bankenstamm GetBankenstamm(ELNOVAN.Common.SecurityUser securityUser, int clearingNumber, int filialId = 0)
        {
            // The lookup is by the pair clearingNumber and filialId, not by a single id.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetBankenstamm(securityUser, clearingNumber, filialId);
        }

        /// <summary>
        /// Updates the bankenstamm.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="bankenstammList">The bankenstamm list.</param>
        /// <returns>bool.</returns>
        public bool UpdateBankenstamm(ELNOVAN.Common.SecurityUser securityUser, List<ELNOVAN.Common.Banking.Bankenstamm> bankenstammList)
        {
            // The whole list goes to the resolved service in one call. Whether it is applied as a
            // unit is up to that service.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().UpdateBankenstamm(securityUser, bankenstammList);
        }

        /// <summary>
        /// Loads the financial institutions asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <returns>Task&lt;ExtendedPartnerAndProtocolsDto&gt;.</returns>
        public async Task<ExtendedPartnerAndProtocolsDto> LoadFinancialInstitutionsAsync(ELNOVAN.Common.SecurityUser securityUser)
        {
            // This is awaited and not returned directly, so an exception from the resolved service
            // surfaces through this method's task.
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().LoadFinancialInstitutionsAsync(securityUser);
        }

        /// <summary>
        /// Gets all stapel.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="from">A Filter from Date.</param>
        /// <param name="to">A Filter to Date.</param>
        /// <param name="hausbank">Hausbank object to filter in the archive.</param>
        /// <returns>List&lt;Stapel&gt;.</returns>
        public List<ELNOVAN.Common.Banking.Stapel> GetAllStapel(ELNOVAN.Common.SecurityUser securityUser, DateTime from, DateTime to, ELNOVAN.Common.Banking.Hausbank hausbank = null)
        {
            // hausbank defaults to null. The null is forwarded as is, and the resolved service
            // decides whether it means no filter.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetAllStapel(securityUser, from, to, hausbank);
        }

        /// <summary>
        /// Get Logfile by stapel id
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="stapelId">The stapel id.</param>
        /// <returns>StapelLogFile.</returns>
        public ELNOVAN.Common.Banking.StapelLogFile GetStapelLogFileByStapelId(ELNOVAN.Common.SecurityUser securityUser, Guid stapelId)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetStapelLogFileByStapelId(securityUser, stapelId);
        }

        /// <summary>
        /// Gets all waehrung.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <returns>List&lt;Waehrung&gt;.</returns>
        public List<ELNOVAN.Common.Banking.Waehrung> GetAllWaehrung(ELNOVAN.Common.SecurityUser securityUser)
        {
            // The resolved service is asked for all currencies. No caching is done here, so every
            // call reaches it.
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetAllWaehrung(securityUser);
        }

        /// <summary>
        /// Gets the zahlung by id.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="zahlungId">The payment identifier.</param>
        /// <returns>Zahlung.</returns>
        public ELNOVAN.Common.Banking.Zahlung GetZahlungById(ELNOVAN.Common.SecurityUser securityUser, Guid zahlungId)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetZahlungById(securityUser, zahlungId);
        }

        /// <summary>
        /// Determines whether the specified security user is in stapel.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="zahlungId">The payment identifier.</param>
        /// <returns><c>true</c> if the specified security user is in stapel; otherwise, <c>false</c>.</returns>
        public async Task<bool> IsInStapelAsync(ELNOVAN.Common.SecurityUser securityUser, Guid zahlungId)
        {
            // The parameter is a payment id, so the result concerns that payment, not the user.
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().IsInStapelAsync(securityUser, zahlungId);
        }

        /// <summary>
        /// Gets all payments asynchronous.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="isUeberwiesen">The indicator of status of the payment.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns>Task&lt;List&lt;IPayment&gt;&gt;.</returns>
        public async Task<List<ELNOVAN.Common.Banking.IPayment>> GetAllPaymentsAsync(ELNOVAN.Common.SecurityUser securityUser, bool isUeberwiesen, ELNOVAN.Common.Banking.Hausbank hausbank = null)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // isUeberwiesen and the optional hausbank are forwarded unchanged. A null hausbank is
            // left for the resolved service to interpret.
            return await serviceFactory.GetBankingService().GetAllPaymentsAsync(securityUser, isUeberwiesen, hausbank);
        }

        /// <summary>
        /// Gets all filtered payments asynchronous.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="filter">A set of fields for filtering the list of the payment archive.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns>Task&lt;List&lt;IPayment&gt;&gt;.</returns>
        public async Task<List<ELNOVAN.Common.Banking.IPayment>> GetAllFilteredPaymentsAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.PaymentArchive.PaymentArchiveFilterBase filter, ELNOVAN.Common.Banking.Hausbank hausbank = null)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The filter object is passed as its base type, PaymentArchiveFilterBase. The concrete
            // subtype must be known to the resolved service, or to the transport if that service
            // is remote.
            return await serviceFactory.GetBankingService().GetAllFilteredPaymentsAsync(securityUser, filter, hausbank);
        }

        /// <summary>
        /// Checks the codierzeile.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="codierzeile">The codierzeile.</param>
        /// <returns>IPayment.</returns>
        public ELNOVAN.Common.Banking.IPayment CheckCodierzeile(ELNOVAN.Common.SecurityUser securityUser, string codierzeile)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The codierzeile string goes through unparsed. Empty or malformed input is handled
            // only by the resolved service.
            return serviceFactory.GetBankingService().CheckCodierzeile(securityUser, codierzeile);
        }

        /// <summary>
        /// Checks the payment.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="zahlung">Zahlung to be checked before saving.</param>
        /// <returns>Zahlung.</returns>
        public ELNOVAN.Common.Banking.Zahlung CheckZahlung(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.Zahlung zahlung)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // CheckZahlung and SaveZahlung are separate calls. Checking first does not make the
            // later save atomic with the check.
            return serviceFactory.GetBankingService().CheckZahlung(securityUser, zahlung);
        }

        /// <summary>
        /// Saves the payment.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="zahlung">Zahlung to be persisted.</param>
        /// <returns>Zahlung.</returns>
        public ELNOVAN.Common.Banking.Zahlung SaveZahlung(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.Zahlung zahlung)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().SaveZahlung(securityUser, zahlung);
        }

        /// <summary>
        /// Save a new QR-Payment
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="qrPayment">The QR payment to save.</param>
        /// <returns>Task&lt;QrPayment&gt;.</returns>
        public async Task<ELNOVAN.Common.Banking.QrPayment> SaveQrPaymentAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.QrPayment qrPayment)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // Awaiting here means a failure in the resolved service is raised from this method's
            // task, not from a task handed back unwrapped.
            return await serviceFactory.GetBankingService().SaveQrPaymentAsync(securityUser, qrPayment);
        }

        /// <summary>
        /// Updates the payment.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="zahlung">Zahlung to be saved.</param>
        /// <returns>bool.</returns>
        public async Task<bool> UpdatePaymentAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.IPayment zahlung)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The parameter type is IPayment, not Zahlung, so any payment implementation,
            // including QR payments, goes through this single call.
            return await serviceFactory.GetBankingService().UpdatePaymentAsync(securityUser, zahlung);
        }

        /// <summary>
        /// Deletes the payment.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="zahlungId">Zahlung id to be deleted.</param>
        /// <param name="paymentType">Type of the payment.</param>
        /// <returns>bool.</returns>
        public async Task<bool> DeletePaymentAsync(ELNOVAN.Common.SecurityUser securityUser, Guid zahlungId, ZahlungsArt paymentType)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The id alone is not enough here. paymentType is forwarded so the resolved service
            // can tell which kind of payment the id refers to.
            return await serviceFactory.GetBankingService().DeletePaymentAsync(securityUser, zahlungId, paymentType);
        }

        /// <summary>
        /// Checks whether all the payment are in the same stapel and still has the same validated state,
        /// Validates the selected payments,
        /// then converts the value into a valid pain.001.xx format
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="zahlungen">The list of payments to be converted.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <param name="erstellungsdatum">Date of creation</param>
        /// <param name="validate">A flag that indicates if value validation should be done</param>
        /// <returns>Task&lt;ZahlungUebermittlungResultat&gt;.</returns>
        public async Task<ELNOVAN.Common.Banking.ZahlungUebermittlungResultat> CreatePaymentFileAsync(ELNOVAN.Common.SecurityUser securityUser, List<ELNOVAN.Common.Banking.IPayment> zahlungen, ELNOVAN.Common.Banking.Hausbank hausbank, DateTime erstellungsdatum, bool validate = true)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // validate defaults to true. Passing false skips only whatever validation the resolved
            // service ties to this flag.
            return await serviceFactory.GetBankingService().CreatePaymentFileAsync(securityUser, zahlungen, hausbank, erstellungsdatum, validate);
        }

        /// <summary>
        /// Marks the payment as transmitted asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="zahlungen">The list of payments.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <param name="übermittlungsdatum">The übermittlungsdatum.</param>
        /// <param name="auftragNummer">The auftrag number.</param>
        /// <param name="uebermittlungFormat">The uebermittlung format.</param>
        /// <param name="pain002Bytes">The pain.002 content.</param>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        public async Task<bool> MarkPaymentAsTransmittedAsync(ELNOVAN.Common.SecurityUser securityUser, List<ELNOVAN.Common.Banking.IPayment> zahlungen, ELNOVAN.Common.Banking.Hausbank hausbank, DateTime übermittlungsdatum, int auftragNummer, string uebermittlungFormat, byte[] pain002Bytes)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The raw pain.002 bytes, the order number and the format string are forwarded
            // together. The resolved service alone decides how they are stored against the
            // payments.
            return await serviceFactory.GetBankingService().MarkPaymentAsTransmittedAsync(securityUser, zahlungen, hausbank, übermittlungsdatum, auftragNummer, uebermittlungFormat, pain002Bytes);
        }

        /// <summary>
        /// Updates the due date of the payment
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="payments">The payments list to update.</param>
        /// <returns>Task&lt;List&lt;IPayment&gt;&gt;.</returns>
        public async Task<List<ELNOVAN.Common.Banking.IPayment>> UpdatePaymentsToNextBankWorkingDayAsync(ELNOVAN.Common.SecurityUser securityUser, List<ELNOVAN.Common.Banking.IPayment> payments)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The returned list reflects the updated due dates, so callers should use it instead
            // of the list they passed in.
            return await serviceFactory.GetBankingService().UpdatePaymentsToNextBankWorkingDayAsync(securityUser, payments);
        }

        /// <summary>
        /// Gets the Zahlungsverbindung
        /// </summary>
        /// <param name="securityUser">The security user</param>
        /// <param name="teilnehmerNummer">The Lieferant Nr</param>
        /// <param name="zahlungsArt">The Zahlungsart</param>
        /// <returns>List of Zahlungsverbindung</returns>
        public List<ELNOVAN.Common.Banking.Zahlungsverbindung> FindAnyZahlungsverbindung(ELNOVAN.Common.SecurityUser securityUser, string teilnehmerNummer, ELNOVAN.Common.Enums.ZahlungsArt zahlungsArt)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // This is the single-participant lookup, keyed by teilnehmerNummer and zahlungsArt.
            return serviceFactory.GetBankingService().FindAnyZahlungsverbindung(securityUser, teilnehmerNummer, zahlungsArt);
        }

        /// <summary>
        /// Gets all Zahlungsverbindung of all Lieferant
        /// </summary>
        /// <param name="securityUser">The security user</param>
        /// <returns>List of Zahlungsverbindung</returns>
        public List<ELNOVAN.Common.Banking.Zahlungsverbindung> GetAllZahlungsverbindung(ELNOVAN.Common.SecurityUser securityUser)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetAllZahlungsverbindung(securityUser);
        }

        /// <summary>
        /// Gets all Zahlungsverbindung filtered by the specified parameters
        /// </summary>
        /// <param name="securityUser">The security User</param>
        /// <param name="teilnehmerNummer">The Lieferant Nr</param>
        /// <param name="zahlungsArt">The Zahlungsart</param>
        /// <param name="showAllZahlungsArt">Show all Payment types or only if according to the specified param</param>
        /// <param name="showAllKonten">Show all Konto Types or only if according to the specified param</param>
        /// <param name="showInactive">Show all Information or only if according to the specified param</param>
        /// <returns>List of Zahlungsverbindung</returns>
        public List<ELNOVAN.Common.Banking.Zahlungsverbindung> GetAllZahlungsverbindungFiltered(ELNOVAN.Common.SecurityUser securityUser, string teilnehmerNummer, ELNOVAN.Common.Enums.ZahlungsArt zahlungsArt,
            bool showAllZahlungsArt = false, bool showAllKonten = false, bool showInactive = false)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The three show flags all default to false, so omitting them gives the narrowest
            // result the resolved service supports.
            return serviceFactory.GetBankingService().GetAllZahlungsverbindungFiltered(securityUser, teilnehmerNummer, zahlungsArt, showAllZahlungsArt, showAllKonten, showInactive);
        }

        /// <summary>
        /// Updates the specified Zahlungsverbindung
        /// </summary>
        /// <param name="securityUser">The security user</param>
        /// <param name="zahlungsverbindung">The Zahlungsverbindung to update</param>
        /// <returns>The updated Zahlungsverbindung</returns>
        public ELNOVAN.Common.Banking.Zahlungsverbindung UpdateZahlungsverbindung(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.Zahlungsverbindung zahlungsverbindung)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().UpdateZahlungsverbindung(securityUser, zahlungsverbindung);
        }

        /// <summary>
        /// Gets an unique Zahlungsverbindung by the given parameters
        /// </summary>
        /// <param name="securityUser">The security user</param>
        /// <param name="zahlungsverbindung">The Zahlungsverbindung to search for</param>
        /// <returns>A unique Zahlungsverbindung</returns>
        public async Task<ELNOVAN.Common.Banking.Zahlungsverbindung> GetUniqueZahlungsverbindungAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.Zahlungsverbindung zahlungsverbindung)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The Zahlungsverbindung is passed whole as the search criteria, and the resolved
            // service decides which fields make it unique.
            return await serviceFactory.GetBankingService().GetUniqueZahlungsverbindungAsync(securityUser, zahlungsverbindung);
        }

        /// <summary>
        /// Gets all QR payment addresses asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="loadInactive">if set to <c>true</c> [load inactive].</param>
        /// <returns>Task&lt;List&lt;QrPaymentAddress&gt;&gt;.</returns>
        public async Task<List<ELNOVAN.Common.Banking.QrPaymentAddress>> GetAllQrPaymentAddressesAsync(ELNOVAN.Common.SecurityUser securityUser, bool loadInactive = false)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // loadInactive defaults to false, so inactive addresses come back only when it is
            // asked for explicitly.
            return await serviceFactory.GetBankingService().GetAllQrPaymentAddressesAsync(securityUser, loadInactive);
        }

        /// <summary>
        /// Save a QR-Paymentaddress
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="qrPaymentAddress">The QR-Paymentaddress to save.</param>
        /// <returns>Task&lt;QrPaymentAddress&gt;.</returns>
        public async Task<ELNOVAN.Common.Banking.QrPaymentAddress> SavePaymentAddressAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.QrPaymentAddress qrPaymentAddress)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().SavePaymentAddressAsync(securityUser, qrPaymentAddress);
        }

        /// <summary>
        /// Gets the qr payment address by iban asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="iban">The iban.</param>
        /// <returns>Task&lt;QrPaymentAddress&gt;.</returns>
        public async Task<ELNOVAN.Common.Banking.QrPaymentAddress> GetQrPaymentAddressByIbanAsync(ELNOVAN.Common.SecurityUser securityUser, string iban)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetQrPaymentAddressByIbanAsync(securityUser, iban);
        }

        /// <summary>
        /// Get QR Payment by the given id asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="qrPaymentId">The qr payment id.</param>
        /// <returns>Task&lt;QrPayment&gt;.</returns>
        public async Task<ELNOVAN.Common.Banking.QrPayment> GetQrPaymentByIdAsync(ELNOVAN.Common.SecurityUser securityUser, Guid qrPaymentId)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetQrPaymentByIdAsync(securityUser, qrPaymentId);
        }

        /// <summary>
        /// Gets all buchungen by zahlung identifier asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="zahlungID">The zahlung id.</param>
        /// <returns>Task&lt;List&lt;ZahlungBuchung&gt;&gt;.</returns>
        public async Task<List<ELNOVAN.Common.Banking.ZahlungBuchung>> GetAllZahlungBuchungAsync(ELNOVAN.Common.SecurityUser securityUser, Guid zahlungID)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetAllZahlungBuchungAsync(securityUser, zahlungID);
        }

        /// <summary>
        /// Gets all zahlung buchungs by konto nr.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="kontoNr">The konto nr.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns> List buchungen that equal to or between the specified dates.</returns>
        public List<ELNOVAN.Common.Banking.ZahlungBuchung> GetAllZahlungBuchungByKontoNr(ELNOVAN.Common.SecurityUser securityUser, string kontoNr, DateTime fromDate, DateTime toDate)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetAllZahlungBuchungByKontoNr(securityUser, kontoNr, fromDate, toDate);
        }

        /// <summary>
        /// Saves the buchungen asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="zahlungBuchung">The zahlung buchung.</param>
        /// <param name="paymentType">Type of the payment.</param>
        /// <param name="zahlungID">The zahlung identifier.</param>
        /// <param name="kontoabgleichId">The kontoabgleich id.</param>
        /// <returns>Task&lt;ZahlungBuchung&gt;.</returns>
        public async Task<ELNOVAN.Common.Banking.ZahlungBuchung> SaveZahlungBuchungAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.ZahlungBuchung zahlungBuchung, Common.Enums.ZahlungsArt? paymentType = null, Guid? zahlungID = null, Guid? kontoabgleichId = null)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The three optional links all default to null and are forwarded as is. Supplying
            // paymentType, zahlungID or kontoabgleichId ties the booking to a payment or
            // reconciliation only as far as the resolved service does so.
            return await serviceFactory.GetBankingService().SaveZahlungBuchungAsync(securityUser, zahlungBuchung, paymentType, zahlungID, kontoabgleichId);
        }

        /// <summary>
        /// Deletes the Buchungen asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="buchungID">The buchung identifier.</param>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        public async Task<bool> DeleteZahlungBuchungAsync(ELNOVAN.Common.SecurityUser securityUser, Guid buchungID)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().DeleteZahlungBuchungAsync(securityUser, buchungID);
        }

        /// <summary>
        /// Books zahlungBuchungen as bookings according to the buchungsdefinition and the buchungsregeln
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="zahlungen">The zahlungen.</param>
        /// <returns>Task&lt;System.String&gt;.</returns>
        public async Task<string> BookPaymentBookingsToBookingAsync(ELNOVAN.Common.SecurityUser securityUser, List<ELNOVAN.Common.Banking.IPayment> zahlungen)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The string result comes unchanged from the resolved service.
            return await serviceFactory.GetBankingService().BookPaymentBookingsToBookingAsync(securityUser, zahlungen);
        }

        /// <summary>
        /// Gets all qr payments asynchronous.
        /// </summary>
        /// <param name="securityUser">The person who requests the service.</param>
        /// <param name="isUeberwiesen">The indicator of status of the payment.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns>Task&lt;List&lt;QrPayment&gt;&gt;.</returns>
        public async Task<List<ELNOVAN.Common.Banking.QrPayment>> GetAllQrPaymentsAsync(ELNOVAN.Common.SecurityUser securityUser, bool isUeberwiesen, ELNOVAN.Common.Banking.Hausbank hausbank = null)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetAllQrPaymentsAsync(securityUser, isUeberwiesen, hausbank);
        }

        /// <summary>
        /// Gets all kontoabgleich asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="bank">The bank.</param>
        /// <param name="from">The search date start.</param>
        /// <param name="to">The search date end.</param>
        /// <returns>Task&lt;List&lt;Kontoauszug&gt;&gt;.</returns>
        public async Task<List<ELNOVAN.Common.Banking.Kontoauszug>> GetAllKontoabgleichAsync(ELNOVAN.Common.SecurityUser securityUser, Common.Banking.KontoabgleichBank bank, DateTime from, DateTime to)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetAllKontoabgleichAsync(securityUser, bank, from, to);
        }

        /// <summary>
        /// Imports data from mt940 file asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="mt940Content">The mt940 content.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        public async Task<bool> ImportMt940Async(ELNOVAN.Common.SecurityUser securityUser, string mt940Content, string fileName)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The whole MT940 file content is passed as one string together with fileName. Nothing
            // is parsed at this layer.
            return await serviceFactory.GetBankingService().ImportMt940Async(securityUser, mt940Content, fileName);
        }

        /// <summary>
        /// Imports data from camt053 file asynchronous.
        /// </summary>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        public async Task<bool> ImportCamt053Async(ELNOVAN.Common.SecurityUser securityUser, string camt053Content, string fileName)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // This takes the same string-and-file-name form as ImportMt940Async, for camt.053
            // content.
            return await serviceFactory.GetBankingService().ImportCamt053Async(securityUser, camt053Content, fileName);
        }

        /// <summary>
        /// Gets the kontoabgleich bank list.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <returns>List&lt;KontoabgleichBank&gt;.</returns>
        public List<ELNOVAN.Common.Banking.KontoabgleichBank> GetKontoabgleichBankList(ELNOVAN.Common.SecurityUser securityUser)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetKontoabgleichBankList(securityUser);
        }

        /// <summary>
        /// Gets all Buchungen of a specific kontoabgleich.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <returns>List&lt;ZahlungBuchung&gt;.</returns>
        public List<ELNOVAN.Common.Banking.ZahlungBuchung> GetAllZahlungBuchungByKontoabgleich(ELNOVAN.Common.SecurityUser securityUser, Guid kontoabgleichId)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetBankingService().GetAllZahlungBuchungByKontoabgleich(securityUser, kontoabgleichId);
        }

        /// <summary>
        /// Check whether it is pending ZahlungBuchung with kontoabgleich empty. If yes, return true.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="kontoabgleichBank">The kontoabgleich bank.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        public bool HasPendingZahlungBuchung(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.KontoabgleichBank kontoabgleichBank, DateTime startDate, DateTime endDate)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // kontoabgleichBank and the date range are forwarded unchanged. How the range bounds
            // are treated is up to the resolved service.
            return serviceFactory.GetBankingService().HasPendingZahlungBuchung(securityUser, kontoabgleichBank, startDate, endDate);
        }

        /// <summary>
        /// Determines whether [is bank communication allowed asynchronous] [the specified security user].
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        public async Task<bool> IsBankCommunicationAllowedAsync(ELNOVAN.Common.SecurityUser securityUser)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().IsBankCommunicationAllowedAsync(securityUser);
        }

        /// <summary>
        /// Get Bank Institute by using BC nr.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="bcNumber">The bc number.</param>
        /// <returns>Task.</returns>
        public Task<ELNOVAN.Common.Banking.BankInstitute> GetByBcNumberAsync(ELNOVAN.Common.SecurityUser securityUser, int bcNumber)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // This method is not async. The task from the resolved service is returned directly,
            // so a synchronous exception thrown by that call escapes here instead of being
            // captured in a task.
            return serviceFactory.GetBankingService().GetByBcNumberAsync(securityUser, bcNumber);
        }

        /// <summary>
        /// Downloads the file asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileStoreId">The file store id.</param>
        /// <param name="position">The position.</param>
        /// <param name="dataLength">The data length.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;Byte&gt;.</returns>
        public async Task<byte[]> DownloadFileAsync(ELNOVAN.Common.SecurityUser securityUser,
            Guid fileStoreId, int position, int dataLength, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // position and dataLength select a chunk of the stored file, so large files can be
            // fetched in several calls. Neither value is checked here.
            return await serviceFactory.GetBankingService().DownloadFileAsync(securityUser,
                fileStoreId, position, dataLength, token);
        }

        /// <summary>
        /// Uploads the file asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="content">The content.</param>
        /// <returns>Task&lt;System.Nullable&lt;System.Guid&gt;&gt;.</returns>
        public async Task<Guid?> UploadFileAsync(ELNOVAN.Common.SecurityUser securityUser, string fileName, byte[] content)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The result is a nullable Guid. Callers must handle null as a possible result of the
            // upload.
            return await serviceFactory.GetBankingService().UploadFileAsync(securityUser, fileName, content);
        }

        /// <summary>
        /// Create a new contract at CLX.Nova.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="partner">The partner.</param>
        /// <param name="contractType">Type of the contract.</param>
        /// <param name="authMode">ath connection.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;EditMetaDataPageDTO&gt;.</returns>
        public async Task<EditMetaDataPageDTO> CreateContractAsync(ELNOVAN.Common.SecurityUser securityUser, string partner, ContractTypeDTO contractType, AuthModeDTO authMode, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // This starts a multi-step contract setup. The page returned here is fed into
            // ContinueEditContractAsync, and the process is completed by FinishEditContractAsync.
            return await serviceFactory.GetBankingService().CreateContractAsync(securityUser, partner, contractType, authMode, token);
        }

        /// <summary>
        /// Get Contract information from CLX.Nova.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="page">The page.</param>
        /// <param name="token">The token.</param>
        /// <returns> contract information.</returns>
        public async Task<EditMetaDataPageDTO> ContinueEditContractAsync(ELNOVAN.Common.SecurityUser securityUser, EditMetaDataPageDTO page, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The page passed in should be the one returned by the previous step. This layer keeps
            // no state between the steps.
            return await serviceFactory.GetBankingService().ContinueEditContractAsync(securityUser, page, token);
        }

        /// <summary>
        /// Finishes the edit contract asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="contractDetail">The contract detail.</param>
        /// <param name="metaData">The metadata.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;InitStateDTO&gt;.</returns>
        public async Task<InitStateDTO> FinishEditContractAsync(ELNOVAN.Common.SecurityUser securityUser, ContractDetailDTO contractDetail, MetaDataPageDTO[] metaData, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // This is the last step of the contract edit sequence. The caller must collect the
            // metaData pages from the earlier steps and pass them in.
            return await serviceFactory.GetBankingService().FinishEditContractAsync(securityUser, contractDetail, metaData, token);
        }

        /// <summary>
        /// Deletes the contract asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="contractId">The contract id.</param>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        public async Task<bool> DeleteContractAsync(ELNOVAN.Common.SecurityUser securityUser, Guid contractId)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().DeleteContractAsync(securityUser, contractId);
        }

        /// <summary>
        /// Transmits the transactions asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <param name="zahlungList">The zahlung list to be transmit.</param>
        /// <returns>Task&lt;TransmissionResultDto&gt;.</returns>
        public async Task<TransmissionResultDto> TransmitTransactionsAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.Hausbank hausbank, List<ELNOVAN.Common.Banking.IPayment> zahlungList)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // zahlungList is sent for the given hausbank as a single call. How partial failures
            // show up is defined by TransmissionResultDto and the resolved service.
            return await serviceFactory.GetBankingService().TransmitTransactionsAsync(securityUser, hausbank, zahlungList);
        }

        /// <summary>
        /// Receives the transactions asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns>Task&lt;TransmissionResultDto&gt;.</returns>
        public async Task<TransmissionResultDto> ReceiveTransactionsAsync(ELNOVAN.Common.SecurityUser securityUser, ELNOVAN.Common.Banking.KontoabgleichBank hausbank)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // Despite the parameter name, this takes a KontoabgleichBank, not a Hausbank.
            return await serviceFactory.GetBankingService().ReceiveTransactionsAsync(securityUser, hausbank);
        }

        /// <summary>
        /// Get the batch state.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="batchId">The batch id.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;BatchStateDTO&gt;.</returns>
        public async Task<BatchStateDTO> GetBatchStateAsync(ELNOVAN.Common.SecurityUser securityUser, Guid batchId, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetBatchStateAsync(securityUser, batchId, token);
        }

        /// <summary>
        /// Saves the user input asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="batchInput">The batch input.</param>
        /// <param name="token">The token.</param>
        public async Task SaveUserInputAsync(ELNOVAN.Common.SecurityUser securityUser, BatchInputDTO batchInput, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // There is no return value, so failure can only show up as an exception from the
            // awaited call.
            await serviceFactory.GetBankingService().SaveUserInputAsync(securityUser, batchInput, token);
        }

        /// <summary>
        /// Get the job state.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;JobStateDTO&gt;.</returns>
        public async Task<JobStateDTO> GetJobStateAsync(ELNOVAN.Common.SecurityUser securityUser, Guid jobId, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetJobStateAsync(securityUser, jobId, token);
        }

        /// <summary>
        /// Logout CLX.Nova.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="token">The token.</param>
        public async Task LogoutClxNovaAsync(ELNOVAN.Common.SecurityUser securityUser, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            await serviceFactory.GetBankingService().LogoutClxNovaAsync(securityUser, token);
        }

        /// <summary>
        /// Get the current list of contracts from the CLX.Nova interface.
        /// </summary>
        /// <param name="securityUser">The security user</param>
        /// <returns>Task&lt;ContractListItemDTO[]&gt;.</returns>
        public async Task<ContractListItemDTO[]> GetContractListAsync(ELNOVAN.Common.SecurityUser securityUser)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetContractListAsync(securityUser);
        }

        /// <summary>
        /// Get the file content from the Document Manager.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileId">The file id.</param>
        /// <param name="token">The auhthentication</param>
        /// <returns>Task&lt;System.Byte&gt;.</returns>
        public async Task<byte[]> GetFileContentFromNovaAsync(ELNOVAN.Common.SecurityUser securityUser, Guid fileId, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetBankingService().GetFileContentFromNovaAsync(securityUser, fileId, token);
        }

        /// <summary>
        /// Finishes the receiving transactions asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileId">The file id.</param>
        /// <param name="fileType">Type of the file.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;FinishedReceivingTransactionsResult&gt;.</returns>
        public async Task<FinishedReceivingTransactionsResult> FinishReceivingTransactionsAsync(ELNOVAN.Common.SecurityUser securityUser, Guid fileId, SessionTypeDTO fileType, string token)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // fileType tells the resolved service how to treat the file that was fetched with
            // fileId.
            return await serviceFactory.GetBankingService().FinishReceivingTransactionsAsync(securityUser, fileId, fileType, token);
        }

        /// <summary>
        /// Gets the protocol asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="bcNummer">The BC nr.</param>
        /// <returns>Task&lt;ContractTypeDTO?&gt;.</returns>
        public async Task<ContractTypeDTO?> GetProtocolAsync(ELNOVAN.Common.SecurityUser securityUser, string bcNummer)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            // The return type is nullable, so null is a possible result.
            return await serviceFactory.GetBankingService().GetProtocolAsync(securityUser, bcNummer);
        }
        #endregion
    }
}

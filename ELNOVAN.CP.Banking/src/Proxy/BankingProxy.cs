using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.Common.ServiceInterface;

namespace ELNOVAN.CP.Banking.Proxy
{
    /// <summary>
    /// Client-side implementation of IBanking that turns each call into a remote call over a WCF
    /// channel. Because it implements the same interface as the service, callers can use it
    /// wherever IBanking is expected.
    /// </summary>
    public class BankingProxy : IBanking
    {
        /// <summary>
        /// Remote contract that every member forwards to unchanged. This class adds no caching,
        /// validation or retry of its own, and it lets WCF exceptions reach the caller.
        /// </summary>
        private readonly IBanking service;

        public BankingProxy()
        {
            // The "*" name lets WCF pick the client endpoint configured for IBanking instead of
            // one named here. The application config must therefore contain such an endpoint, or
            // construction throws. The factory is not kept after this line. Only the channel it
            // creates is used for the life of this proxy.
            ChannelFactory<IBanking> channelFactory = new ChannelFactory<IBanking>("*");
            // Every method shares this one channel. Once the channel faults, WCF rejects all
            // further calls on it, so a fresh BankingProxy is needed to get a working connection
            // again.
            service = channelFactory.CreateChannel();
        }

        /// <summary>
        /// Gets the list of all Hausbank.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <returns>
        /// A list of Hausbank.
        /// </returns>
        public List<Hausbank> GetAllHausbank(SecurityUser securityUser)
        {
            return service.GetAllHausbank(securityUser);
        }

        /// <summary>
        /// Gets the Hausbank by Id.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="hausbankId">Unique identifier of Hausbank.</param>
        /// <returns>
        /// A Hausbank.
        /// </returns>
        public Hausbank GetHausbank(SecurityUser securityUser, Guid hausbankId)
        {
            return service.GetHausbank(securityUser, hausbankId);
        }

        /// <summary>
        /// Save the hausbank object. If hausbank id is empty then create else update.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="hausbank">hausbank object.</param>
        /// <returns>
        /// A Hausbank.
        /// </returns>
        public Hausbank SaveHausbank(SecurityUser securityUser, Hausbank hausbank)
        {
            return service.SaveHausbank(securityUser, hausbank);
        }

        /// <summary>
        /// Updates the hausbank.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="hausbank">Hausbank object.</param>
        /// <returns>
        /// Return True if saving successful. Otherwise false.
        /// </returns>
        public bool UpdateHausbank(SecurityUser securityUser, Hausbank hausbank)
        {
            return service.UpdateHausbank(securityUser, hausbank);
        }

        /// <summary>
        /// Deletes the hausbank for the given hausbankId.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="hausbankId">Hausbank Id.</param>
        /// <returns>
        /// Return True if deleting successful. Otherwise false.
        /// </returns>
        public bool DeleteHausbank(SecurityUser securityUser, Guid hausbankId)
        {
            return service.DeleteHausbank(securityUser, hausbankId);
        }

        /// <summary>
        /// Gets the Bankenstamm list for the given pageSize, pageIndex.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="bankGroupId">The bank group identifier.</param>
        /// <returns>
        /// Bankenstamm list.
        /// </returns>
        public List<Bankenstamm> GetAllBankenstamm(SecurityUser securityUser, string searchPattern, int pageSize, int pageIndex, int bankGroupId)
        {
            return service.GetAllBankenstamm(securityUser, searchPattern, pageSize, pageIndex, bankGroupId);
        }

        /// <summary>
        /// Gets the total bankenstamm count.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="bankGroupId">The bank group identifier.</param>
        /// <returns>
        /// Bankenstamm total count.
        /// </returns>
        public int GetBankenstammCount(SecurityUser securityUser, string searchPattern, int pageSize, int pageIndex, int bankGroupId)
        {
            // pageSize and pageIndex are forwarded unchanged, even though the result is a total
            // count. The service receives exactly what the caller passes.
            return service.GetBankenstammCount(securityUser, searchPattern, pageSize, pageIndex, bankGroupId);
        }

        /// <summary>
        /// Gets the bank stamm page index.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="bankenstammId">The bankenstamm identifier.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="bankGroupId">The bank group identifier.</param>
        /// <returns>Page index.</returns>
        public int GetBankenstammPageIndex(SecurityUser securityUser, int bankenstammId, string searchPattern, int pageSize, int bankGroupId)
        {
            // Returns the page on which bankenstammId falls for the given pattern, page size and
            // group. pageSize must match the one later used with GetAllBankenstamm, or the index
            // points to a different page.
            return service.GetBankenstammPageIndex(securityUser, bankenstammId, searchPattern, pageSize, bankGroupId);
        }

        /// <summary>
        /// Gets the bankenstamm by clearing number and filial identifier.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="clearingNumber">The clearing number.</param>
        /// <param name="filialId">The filial identifier.</param>
        /// <returns>
        /// Bankenstamm.
        /// </returns>
        public Bankenstamm GetBankenstamm(SecurityUser securityUser, int clearingNumber, int filialId)
        {
            return service.GetBankenstamm(securityUser, clearingNumber, filialId);
        }

        /// <summary>
        /// Updates the banking information.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="bankenstammList">The bankenstamm list.</param>
        /// <returns>Returns true or false.</returns>
        public bool UpdateBankenstamm(SecurityUser securityUser, List<Bankenstamm> bankenstammList)
        {
            return service.UpdateBankenstamm(securityUser, bankenstammList);
        }

        /// <summary>
        /// Loads the financial institutions asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <returns>
        /// Extended partner and protocol dto.
        /// </returns>
        public async Task<ExtendedPartnerAndProtocolsDto> LoadFinancialInstitutionsAsync(SecurityUser securityUser)
        {
            // Awaiting, rather than returning the service task directly, means a failed remote
            // call surfaces when the caller awaits this method's task. The other async members
            // behave the same way.
            return await service.LoadFinancialInstitutionsAsync(securityUser);
        }

        /// <summary>
        /// Gets the list of all Stapel.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="from">From Date.</param>
        /// <param name="to">To Date.</param>
        /// <param name="hausbank">Hausbank.</param>
        /// <returns>
        /// A list of Stapel.
        /// </returns>
        public List<Stapel> GetAllStapel(SecurityUser securityUser, DateTime from, DateTime to, Hausbank hausbank = null)
        {
            // C# binds optional-parameter defaults by the static type of the call. A caller
            // holding an IBanking reference gets the interface's default for hausbank, not the one
            // declared here. The same holds for every other optional parameter in this class.
            return service.GetAllStapel(securityUser, from, to, hausbank);
        }

        /// <summary>
        /// Get LogFile by StapelId.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="stapelId">stapel id.</param>
        /// <returns>
        /// The stapel log file.
        /// </returns>
        public StapelLogFile GetStapelLogFileByStapelId(SecurityUser securityUser, Guid stapelId)
        {
            return service.GetStapelLogFileByStapelId(securityUser, stapelId);
        }

        /// <summary>
        /// Gets the list of all Waehrung.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <returns>
        /// A list of Waehrung.
        /// </returns>
        public List<Waehrung> GetAllWaehrung(SecurityUser securityUser)
        {
            return service.GetAllWaehrung(securityUser);
        }

        /// <summary>
        /// Gets the payment assigned with the identifier supplied.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungId">Unique identificator of payment.</param>
        /// <returns>
        /// payment assigned with the identifier
        /// </returns>
        public Zahlung GetZahlungById(SecurityUser securityUser, Guid zahlungId)
        {
            return service.GetZahlungById(securityUser, zahlungId);
        }

        /// <summary>
        /// Checks the payment if it is in any stapel asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungId">Unique identificator of payment.</param>
        /// <returns>
        /// If it is in stapel return <c>true</c> otherwise <c>false</c>
        /// </returns>
        public async Task<bool> IsInStapelAsync(SecurityUser securityUser, Guid zahlungId)
        {
            return await service.IsInStapelAsync(securityUser, zahlungId);
        }

        /// <summary>
        /// Gets all payments asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="isUeberwiesen">indication if the payment has been sent.</param>
        /// <param name="hausbank">Hausbank.</param>
        /// <returns>
        /// List of all payments
        /// </returns>
        public async Task<List<IPayment>> GetAllPaymentsAsync(SecurityUser securityUser, bool isUeberwiesen, Hausbank hausbank = null)
        {
            return await service.GetAllPaymentsAsync(securityUser, isUeberwiesen, hausbank);
        }

        /// <summary>
        /// Gets all filtered payments asynchronously.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns>Returns all filtered payments.</returns>
        public async Task<List<IPayment>> GetAllFilteredPaymentsAsync(SecurityUser securityUser, PaymentArchiveFilterBase filter, Hausbank hausbank = null)
        {
            return await service.GetAllFilteredPaymentsAsync(securityUser, filter, hausbank);
        }

        /// <summary>
        /// Check the Codierzeile.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="codierzeile">m_codierzeile in string format.</param>
        /// <returns>
        /// Returns IPayment if exists or Null if not exists
        /// </returns>
        public IPayment CheckCodierzeile(SecurityUser securityUser, string codierzeile)
        {
            return service.CheckCodierzeile(securityUser, codierzeile);
        }

        /// <summary>
        /// Check Zahlung in current stapel.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlung">Zahlung.</param>
        /// <returns>
        /// Return Zahlung if duplicate exists else null.
        /// </returns>
        public Zahlung CheckZahlung(SecurityUser securityUser, Zahlung zahlung)
        {
            return service.CheckZahlung(securityUser, zahlung);
        }

        /// <summary>
        /// Creates new Zahlung or updates the existing one.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlung">Zahlung object.</param>
        /// <returns>
        /// The saved Zahlung.
        /// </returns>
        public Zahlung SaveZahlung(SecurityUser securityUser, Zahlung zahlung)
        {
            return service.SaveZahlung(securityUser, zahlung);
        }

        /// <summary>
        /// Get list of QR payment addresses asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="loadInactive">Load inactive info</param>
        /// <returns>Task with list of QR payment addresses</returns>
        public async Task<List<QrPaymentAddress>> GetAllQrPaymentAddressesAsync(SecurityUser securityUser, bool loadInactive = false)
        {
            return await service.GetAllQrPaymentAddressesAsync(securityUser, loadInactive);
        }

        /// <summary>
        /// Saves the payment address. and returns the saved version.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="qrPaymentAddress">The qr payment address.</param>
        /// <returns>Saved version.</returns>
        public async Task<QrPaymentAddress> SavePaymentAddressAsync(SecurityUser securityUser, QrPaymentAddress qrPaymentAddress)
        {
            return await service.SavePaymentAddressAsync(securityUser, qrPaymentAddress);
        }

        /// <summary>
        /// Gets the qr payment address by iban.
        /// </summary>
        /// <param name="securityUser">user security</param>
        /// <param name="iban">Iban</param>
        /// <returns>Query result</returns>
        public async Task<QrPaymentAddress> GetQrPaymentAddressByIbanAsync(SecurityUser securityUser, string iban)
        {
            return await service.GetQrPaymentAddressByIbanAsync(securityUser, iban);
        }

        /// <summary>
        /// Gets QR payment with the supplied indentifier from the server asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="qrPaymentId">The QR payment id.</param>
        /// <returns>
        /// QR payment result.
        /// </returns>
        public async Task<QrPayment> GetQrPaymentByIdAsync(SecurityUser securityUser, Guid qrPaymentId)
        {
            return await service.GetQrPaymentByIdAsync(securityUser, qrPaymentId);
        }

        /// <summary>
        /// Saves new QR payment or modifies existing QR payment asynchronously.
        /// </summary>
        /// <param name="securityUser">security user.</param>
        /// <param name="qrPayment">object to be saved.</param>
        /// <returns>
        /// The saved QR payment.
        /// </returns>
        public async Task<QrPayment> SaveQrPaymentAsync(SecurityUser securityUser, QrPayment qrPayment)
        {
            return await service.SaveQrPaymentAsync(securityUser, qrPayment);
        }

        /// <summary>
        /// Updates the payment asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlung">object IPayment.</param>
        /// <returns>
        /// If was updated then <c>true</c> else <c>false</c>.
        /// </returns>
        public async Task<bool> UpdatePaymentAsync(SecurityUser securityUser, IPayment zahlung)
        {
            return await service.UpdatePaymentAsync(securityUser, zahlung);
        }

        /// <summary>
        /// Deletes the payment asynchronously.
        /// It deletes the IPayment and all zahlungbuchung connected to the iPayment.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungId">id of payment.</param>
        /// <param name="paymentType">The payment type.</param>
        /// <returns>
        /// if deletion was successful <c>true</c> else <c>false</c>.
        /// </returns>
        public async Task<bool> DeletePaymentAsync(SecurityUser securityUser, Guid zahlungId, ZahlungsArt paymentType)
        {
            return await service.DeletePaymentAsync(securityUser, zahlungId, paymentType);
        }

        /// <summary>
        /// Creates the payment file for the supplied payments on server asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungen">All payments.</param>
        /// <param name="hausbank">hausbank object.</param>
        /// <param name="erstellungsdatum">Creation date of the file.</param>
        /// <param name="validate">if set to <c>true</c> [validate].</param>
        /// <returns>Result of the file creation.</returns>
        public async Task<ZahlungUebermittlungResultat> CreatePaymentFileAsync(SecurityUser securityUser, List<IPayment> zahlungen, Hausbank hausbank, DateTime erstellungsdatum, bool validate = true)
        {
            // validate defaults to true here. Only the value that actually arrives is sent, as
            // with every other optional argument.
            return await service.CreatePaymentFileAsync(securityUser, zahlungen, hausbank, erstellungsdatum, validate);
        }

        /// <summary>
        /// Marks the payments as transmitted asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungen">List of all IPayments.</param>
        /// <param name="hausbank">Hausbank object.</param>
        /// <param name="übermittlungsdatum">Uebermittlungsdatum.</param>
        /// <param name="auftragNummer">The order number.</param>
        /// <param name="uebermittlungFormat">Uebermittlungformat str.</param>
        /// <param name="pain002Bytes">The pain002 byte array.</param>
        /// <returns>
        /// If updated then true else false.
        /// </returns>
        public async Task<bool> MarkPaymentAsTransmittedAsync(SecurityUser securityUser, List<IPayment> zahlungen, Hausbank hausbank, DateTime übermittlungsdatum, int auftragNummer, string uebermittlungFormat, byte[] pain002Bytes)
        {
            // The pain002 bytes and the order number are forwarded together with the payments in a
            // single call.
            return await service.MarkPaymentAsTransmittedAsync(securityUser, zahlungen, hausbank, übermittlungsdatum, auftragNummer, uebermittlungFormat, pain002Bytes);
        }

        /// <summary>
        /// Updates the predated payments to next bank working day asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="payments">List of all payments.</param>
        /// <returns>updated List of all predated payments.</returns>
        public async Task<List<IPayment>> UpdatePaymentsToNextBankWorkingDayAsync(SecurityUser securityUser, List<IPayment> payments)
        {
            return await service.UpdatePaymentsToNextBankWorkingDayAsync(securityUser, payments);
        }

        /// <summary>
        /// This method returns all the zahlungsverbidungen that fulfill the given params. It will support lots of
        /// encoding issues coming from bank systems that do not adhere to the sanctioned SIX encoding.
        /// </summary>
        /// <param name="securityUser">security user.</param>
        /// <param name="teilnehmerNummer">The teilnehmer nummer.</param>
        /// <param name="zahlungsArt">The zahlungs art.</param>
        /// <returns>Zahlungverbindungen result.</returns>
        public List<Zahlungsverbindung> FindAnyZahlungsverbindung(SecurityUser securityUser, string teilnehmerNummer, ZahlungsArt zahlungsArt)
        {
            return service.FindAnyZahlungsverbindung(securityUser, teilnehmerNummer, zahlungsArt);
        }

        /// <summary>
        /// This method returns all the zahlungsverbidungen.
        /// </summary>
        /// <param name="securityUser">security user.</param>
        /// <returns>Zahlungverbindungen result.</returns>
        public List<Zahlungsverbindung> GetAllZahlungsverbindung(SecurityUser securityUser)
        {
            return service.GetAllZahlungsverbindung(securityUser);
        }

        /// <summary>
        /// Method which return all zahlungverbindungen for the given parameters.
        /// </summary>
        /// <param name="securityUser">security user.</param>
        /// <param name="teilnehmerNummer">The teilnehmer nummer.</param>
        /// <param name="zahlungsArt">The zahlungs art.</param>
        /// <param name="showAllZahlungsArt">Show all zahlungs art.</param>
        /// <param name="showAllKonten">Show all konten.</param>
        /// <param name="showInactive">Show inactive records.</param>
        /// <returns>
        /// Zahlungverbindungen result.
        /// </returns>
        public List<Zahlungsverbindung> GetAllZahlungsverbindungFiltered(SecurityUser securityUser, string teilnehmerNummer, ZahlungsArt zahlungsArt, bool showAllZahlungsArt = false, bool showAllKonten = false, bool showInactive = false)
        {
            return service.GetAllZahlungsverbindungFiltered(securityUser, teilnehmerNummer, zahlungsArt, showAllZahlungsArt, showAllKonten, showInactive);
        }

        /// <summary>
        /// Updates the given zahlungverbindung.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="zahlungsverbindung">The zahlungsverbindung.</param>
        /// <returns>
        /// Returns the updated zahlungverbindung.
        /// </returns>
        public Zahlungsverbindung UpdateZahlungsverbindung(SecurityUser securityUser, Zahlungsverbindung zahlungsverbindung)
        {
            return service.UpdateZahlungsverbindung(securityUser, zahlungsverbindung);
        }

        /// <summary>
        /// This method is being used to get and modify the unique any teilnehmernummer from represented zahlungsverbindung.
        /// </summary>
        /// <param name="securityUser">The security user info.</param>
        /// <param name="zahlungsverbindung">The representative zahlungsverbindung.</param>
        /// <returns>
        /// Zahlungsverbindung result.
        /// </returns>
        public async Task<Zahlungsverbindung> GetUniqueZahlungsverbindungAsync(SecurityUser securityUser, Zahlungsverbindung zahlungsverbindung)
        {
            return await service.GetUniqueZahlungsverbindungAsync(securityUser, zahlungsverbindung);
        }

        /// <summary>
        /// Gets all zahlung buchung asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungID">zahlung ID.</param>
        /// <returns>
        /// zahlung buchung result.
        /// </returns>
        public async Task<List<ZahlungBuchung>> GetAllZahlungBuchungAsync(SecurityUser securityUser, Guid zahlungID)
        {
            return await service.GetAllZahlungBuchungAsync(securityUser, zahlungID);
        }

        /// <summary>
        /// Get all the payment events that are relevant to the Konto account number.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="kontoNr">Konto account number.</param>
        /// <param name="fromDate">The starting date.</param>
        /// <param name="toDate">The ending date.</param>
        /// <returns>List of zahlung buchung.</returns>
        public List<ZahlungBuchung> GetAllZahlungBuchungByKontoNr(SecurityUser securityUser, string kontoNr, DateTime fromDate, DateTime toDate)
        {
            return service.GetAllZahlungBuchungByKontoNr(securityUser, kontoNr, fromDate, toDate);
        }

        /// <summary>
        /// Save the ZahlungBuchung items asynchronously.
        /// If zahlungBuchungId == Guid.Empty then create else update Zahlungbuchung items.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungBuchung">Object of ZahlungBuchung</param>
        /// <param name="paymentType">The IPayment type.</param>
        /// <param name="zahlungID">The IPayment Guid.</param>
        /// <param name="kontoabgleichId">The kontoabgleich id.</param>
        /// <returns>
        /// ZahlungBuchung.
        /// </returns>
        public async Task<ZahlungBuchung> SaveZahlungBuchungAsync(SecurityUser securityUser, ZahlungBuchung zahlungBuchung, ZahlungsArt? paymentType = null, Guid? zahlungID = null, Guid? kontoabgleichId = null)
        {
            // The service contract takes non-nullable Guids, so a missing zahlungID or
            // kontoabgleichId is sent as Guid.Empty. The service therefore cannot tell an omitted
            // id from an explicit Guid.Empty. A null paymentType is passed through as null.
            return await service.SaveZahlungBuchungAsync(securityUser, zahlungBuchung, paymentType, zahlungID ?? Guid.Empty, kontoabgleichId ?? Guid.Empty);
        }

        /// <summary>
        /// Deletes the payment asynchronously.
        /// It deletes the ZahlungBuchung.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="buchungID">id of payment Buchung to be deleted.</param>
        /// <returns>
        /// if deletion was successful <c>true</c> else <c>false</c>.
        /// </returns>
        public async Task<bool> DeleteZahlungBuchungAsync(SecurityUser securityUser, Guid buchungID)
        {
            return await service.DeleteZahlungBuchungAsync(securityUser, buchungID);
        }

        /// <summary>
        /// Creates all payment bookings to booking asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="zahlungen">List of all payments.</param>
        /// <returns>
        /// Result of the booking.
        /// </returns>
        public async Task<string> BookPaymentBookingsToBookingAsync(SecurityUser securityUser, List<IPayment> zahlungen)
        {
            return await service.BookPaymentBookingsToBookingAsync(securityUser, zahlungen);
        }

        /// <summary>
        /// Gets all Qr payments asynchronously.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="isUeberwiesen">indication if the Qr payment has been sent.</param>
        /// <param name="hausbank">Hausbank.</param>
        /// <returns>
        /// List of all QrPayment
        /// </returns>
        public async Task<List<QrPayment>> GetAllQrPaymentsAsync(SecurityUser securityUser, bool isUeberwiesen, Hausbank hausbank = null)
        {
            return await service.GetAllQrPaymentsAsync(securityUser, isUeberwiesen, hausbank);
        }

        /// <summary>
        /// Get all the account statements from the server that are in the given bank and between the given dates.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="bank">The bank to search in Kontoauszugs.</param>
        /// <param name="from">The starting point in the search.</param>
        /// <param name="to">The ending point in the search.</param>
        /// <returns>List of Kontoauszugs.</returns>
        public async Task<List<Kontoauszug>> GetAllKontoabgleichAsync(SecurityUser securityUser, KontoabgleichBank bank, DateTime from, DateTime to)
        {
            return await service.GetAllKontoabgleichAsync(securityUser, bank, from, to);
        }

        /// <summary>
        /// Imports the Mt940 Kontoauszug.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="mt940Content">The Mt940 content.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        /// True if successful else false.
        /// </returns>
        public async Task<bool> ImportMt940Async(SecurityUser securityUser, string mt940Content, string fileName)
        {
            return await service.ImportMt940Async(securityUser, mt940Content, fileName);
        }

        /// <summary>
        /// Import the Camt053 Kontoauszug.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="camt053Content">The camt053 content.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        /// True if successful else false.
        /// </returns>
        public async Task<bool> ImportCamt053Async(SecurityUser securityUser, string camt053Content, string fileName)
        {
            return await service.ImportCamt053Async(securityUser, camt053Content, fileName);
        }

        /// <summary>
        /// Gets the present list of kontoabgleich banks.
        /// </summary>
        /// <param name="securityUser">The user security.</param>
        /// <returns>List of available kontoabgleich banks.</returns>
        public List<KontoabgleichBank> GetKontoabgleichBankList(SecurityUser securityUser)
        {
            return service.GetKontoabgleichBankList(securityUser);
        }

        /// <summary>
        /// Gets all zahlungen by kontoabgleich id.
        /// </summary>
        /// <param name="securityUser">The user security.</param>
        /// <param name="kontoabgleichId">The kontoabgleich id.</param>
        /// <returns>List of zahlungbuchungs.</returns>
        public List<ZahlungBuchung> GetAllZahlungBuchungByKontoabgleich(SecurityUser securityUser, Guid kontoabgleichId)
        {
            return service.GetAllZahlungBuchungByKontoabgleich(securityUser, kontoabgleichId);
        }

        /// <summary>
        /// Checks if there are Pending zahlunbuchungs available in the database for the period.
        /// </summary>
        /// <param name="securityUser">The user security.</param>
        /// <param name="kontoabgleichBank">The kontoabgleich bank.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns>true if there are zahlungbuchungs available else false.</returns>
        public bool HasPendingZahlungBuchung(SecurityUser securityUser, KontoabgleichBank kontoabgleichBank, DateTime startDate, DateTime endDate)
        {
            return service.HasPendingZahlungBuchung(securityUser, kontoabgleichBank, startDate, endDate);
        }

        /// <summary>
        /// Determines whether the bank communication is allowed.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <returns>
        ///   <c>true</c> if the bank communication allowed otherwise, <c>false</c>.
        /// </returns>
        public async Task<bool> IsBankCommunicationAllowedAsync(SecurityUser securityUser)
        {
            return await service.IsBankCommunicationAllowedAsync(securityUser);
        }

        /// <summary>
        /// Returns the bank instinute information from BCNumber or null if none found.
        /// </summary>
        /// <param name="securityUser">security user info.</param>
        /// <param name="bcNumber">bank BC number.</param>
        /// <returns>Returns the bank instinute information from BCNumber or null if none found.</returns>
        public async Task<BankInstitute> GetByBcNumberAsync(SecurityUser securityUser, int bcNumber)
        {
            return await service.GetByBcNumberAsync(securityUser, bcNumber);
        }

        /// <summary>
        /// Downloads the file asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileStoreId">The file store database id.</param>
        /// <param name="position">The start postition inside file.</param>
        /// <param name="dataLength">Length of data received from database.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// A task with result Byte[].
        /// </returns>
        public async Task<byte[]> DownloadFileAsync(SecurityUser securityUser, Guid fileStoreId, int position, int dataLength, string token)
        {
            // position and dataLength are sent as given, so the caller controls the chunking. For
            // example, position 0 with length 65536 followed by position 65536 with length 65536
            // reads the first two blocks.
            return await service.DownloadFileAsync(securityUser, fileStoreId, position, dataLength, token);
        }

        /// <summary>
        /// Uploads the file asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="content">The file's content.</param>
        /// <returns>
        /// Id of file stored in File store.
        /// </returns>
        public async Task<Guid?> UploadFileAsync(SecurityUser securityUser, string fileName, byte[] content)
        {
            // The returned id is nullable and is passed back exactly as the service returns it.
            return await service.UploadFileAsync(securityUser, fileName, content);
        }

        /// <summary>
        /// Bootstraps the data input process from NOVA by creating a Contract asynchronously for custom authentication.
        /// Beware that according to SIX "only custom authentication is supported at this moment."
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="partner">The partner.</param>
        /// <param name="contractType">Type of the contract.</param>
        /// <param name="authMode">The authentication mode.</param>
        /// <param name="token">The token.</param>
        /// <returns>Edit metadata page result.</returns>
        public async Task<EditMetaDataPageDTO> CreateContractAsync(SecurityUser securityUser, string partner, ContractTypeDTO contractType, AuthModeDTO authMode, string token)
        {
            return await service.CreateContractAsync(securityUser, partner, contractType, authMode, token);
        }

        /// <summary>
        /// Takes in user input or file ids for data loading and returns a page to go to in the data loading proccess asynchronously.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="page">The editing window page.</param>
        /// <param name="token">The token.</param>
        /// <returns>Edit metadata page result.</returns>
        public async Task<EditMetaDataPageDTO> ContinueEditContractAsync(SecurityUser securityUser, EditMetaDataPageDTO page, string token)
        {
            return await service.ContinueEditContractAsync(securityUser, page, token);
        }

        /// <summary>
        /// Takes in user input or file ids for data loading and saves the contract. Contract is automatically initialized if not already initialized asynchronously.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="contractDetail">The contract detail.</param>
        /// <param name="metaData">The meta data.</param>
        /// <param name="token">The token.</param>
        /// <returns>Init state result.</returns>
        public async Task<InitStateDTO> FinishEditContractAsync(SecurityUser securityUser, ContractDetailDTO contractDetail, MetaDataPageDTO[] metaData, string token)
        {
            return await service.FinishEditContractAsync(securityUser, contractDetail, metaData, token);
        }

        /// <summary>
        /// Deletes the archived contract with the given ID using the web service asynchronously.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="contractId">The contract ID.</param>
        /// <returns>Return true if contract was deleted, otherwise false.</returns>
        public async Task<bool> DeleteContractAsync(SecurityUser securityUser, Guid contractId)
        {
            return await service.DeleteContractAsync(securityUser, contractId);
        }

        /// <summary>
        /// Transmits the transactions to the bank asynchronously via the web service.
        /// This tries to make sense of the payment type and extracts the data to send.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <param name="zahlungList">The Zahlung list.</param>
        /// <returns>Result of transmission.</returns>
        public async Task<TransmissionResultDto> TransmitTransactionsAsync(SecurityUser securityUser, Hausbank hausbank, List<IPayment> zahlungList)
        {
            return await service.TransmitTransactionsAsync(securityUser, hausbank, zahlungList);
        }

        /// <summary>
        /// Receives the transactions from the bank asynchronously via the web service.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="hausbank">The hausbank.</param>
        /// <returns>Result of receiving from bank.</returns>
        public async Task<TransmissionResultDto> ReceiveTransactionsAsync(SecurityUser securityUser, KontoabgleichBank hausbank)
        {
            return await service.ReceiveTransactionsAsync(securityUser, hausbank);
        }

        /// <summary>
        /// Queries the web service asynchronously for the given batch job's id.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="batchId">The batch id.</param>
        /// <param name="token">The user token.</param>
        /// <returns>State of batch job.</returns>
        public async Task<BatchStateDTO> GetBatchStateAsync(SecurityUser securityUser, Guid batchId, string token)
        {
            return await service.GetBatchStateAsync(securityUser, batchId, token);
        }

        /// <summary>
        /// Saves the user's input asynchronously in the currently open batch job.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="batchInput">The batch input.</param>
        /// <param name="token">The user token.</param>
        /// <returns>Asyncchronous task.</returns>
        public async Task SaveUserInputAsync(SecurityUser securityUser, BatchInputDTO batchInput, string token)
        {
            // No result is returned. Completion of the task only means the remote call finished.
            await service.SaveUserInputAsync(securityUser, batchInput, token);
        }

        /// <summary>
        /// Queries the web service asynchronously for the given job's id.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="token">The token.</param>
        /// <returns>State of job.</returns>
        public async Task<JobStateDTO> GetJobStateAsync(SecurityUser securityUser, Guid jobId, string token)
        {
            return await service.GetJobStateAsync(securityUser, jobId, token);
        }

        /// <summary>
        /// Logouts from clx nova asynchronous by invalidating the session token.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="token">The token.</param>
        /// <returns>Logout operation.</returns>
        public async Task LogoutClxNovaAsync(SecurityUser securityUser, string token)
        {
            // The token is passed to the service. This proxy keeps no session state of its own.
            await service.LogoutClxNovaAsync(securityUser, token);
        }

        /// <summary>
        /// Gets the list of previously setup contracts asynchronously.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <returns>List of contracts.</returns>
        public async Task<ContractListItemDTO[]> GetContractListAsync(SecurityUser securityUser)
        {
            return await service.GetContractListAsync(securityUser);
        }

        /// <summary>
        /// Gets the file content from nova asynchronous.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileId">The file identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Byte array result.
        /// </returns>
        public async Task<byte[]> GetFileContentFromNovaAsync(SecurityUser securityUser, Guid fileId, string token)
        {
            return await service.GetFileContentFromNovaAsync(securityUser, fileId, token);
        }

        /// <summary>
        /// Finishes the receiving transactions from the bank.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="fileId">The file ID.</param>
        /// <param name="fileType">Type of the file received from finished transaction response by NOVA.</param>
        /// <param name="token">The user's user token.</param>
        /// <returns>Bank's answer when transactions are selected to be sent to the bank.</returns>
        public async Task<FinishedReceivingTransactionsResult> FinishReceivingTransactionsAsync(SecurityUser securityUser, Guid fileId, SessionTypeDTO fileType, string token)
        {
            return await service.FinishReceivingTransactionsAsync(securityUser, fileId, fileType, token);
        }

        /// <summary>
        /// Gets the protocol from Large Payments.
        /// Returns type ContractTypeDTO or Null if Gross List Payment.
        /// </summary>
        /// <param name="securityUser">The security user.</param>
        /// <param name="bcNummer">The BC number.</param>
        /// <returns>
        /// ContractTypeDTO result.
        /// </returns>
        public async Task<ContractTypeDTO?> GetProtocolAsync(SecurityUser securityUser, string bcNummer)
        {
            // A null result is passed through unchanged, as the service returns it.
            return await service.GetProtocolAsync(securityUser, bcNummer);
        }
    }
}

/*
 * Declares the WCF service contract for banking data: Hausbank, Bankenstamm, Stapel, Zahlung,
 * QrPayment, Zahlungsverbindung, ZahlungBuchung and Kontoauszug records, plus a region of
 * operations for the NOVA bank connection. Every member takes a SecurityUser as its first
 * argument, so a caller needs one before any call. Synchronous and Task-returning operations are
 * mixed in the same contract. Payments often travel as List<IPayment>, which means the runtime
 * type of each element can differ from the declared interface type.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.Common.Enums;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;



namespace ELNOVAN.Common.ServiceInterface
{
    /// <summary>
    /// These known types apply to every operation of the contract, so the data contract serializer
    /// can handle them where a parameter or result is declared through a more general type, as with
    /// the IPayment lists below.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(Zahlung))]
    [ServiceKnownType(typeof(QrPayment))]
    [ServiceKnownType(typeof(Zahlungsverbindung))]
    [ServiceKnownType(typeof(QrPaymentAddress))]
    public interface IBanking
    {
        [OperationContract]
        List<Hausbank> GetAllHausbank(SecurityUser securityUser);

        [OperationContract]
        Hausbank GetHausbank(SecurityUser securityUser, Guid hausbankId);

        /// <summary>
        /// SaveHausbank returns a Hausbank while UpdateHausbank and DeleteHausbank return only a
        /// bool, so values the service fills in are only available to a caller from the Save
        /// result.
        /// </summary>
        [OperationContract]
        Hausbank SaveHausbank(SecurityUser securityUser, Hausbank hausbank);

        [OperationContract]
        bool UpdateHausbank(SecurityUser securityUser, Hausbank hausbank);

        [OperationContract]
        bool DeleteHausbank(SecurityUser securityUser, Guid hausbankId);

        [OperationContract]
        Task<ExtendedPartnerAndProtocolsDto> LoadFinancialInstitutionsAsync(SecurityUser securityUser);

        /// <summary>
        /// The search pattern, page size, page index and bankGroupId together select one page of
        /// Bankenstamm rows.
        /// </summary>
        [OperationContract]
        List<Bankenstamm> GetAllBankenstamm(SecurityUser securityUser, string searchPattern, int pageSize, int pageIndex, int bankGroupId);

        /// <summary>
        /// Takes the same five arguments as GetAllBankenstamm, so a caller can pass one set of
        /// values to both.
        /// </summary>
        [OperationContract]
        int GetBankenstammCount(SecurityUser securityUser, string searchPattern, int pageSize, int pageIndex, int bankGroupId);

        /// <summary>
        /// Takes a bankenstammId in place of a page index, with the same search, page size and
        /// group arguments as the two calls above.
        /// </summary>
        [OperationContract]
        int GetBankenstammPageIndex(SecurityUser securityUser, int bankenstammId, string searchPattern, int pageSize, int bankGroupId);

        /// <summary>
        /// Looks up one Bankenstamm by the pair of clearingNumber and filialId rather than by a
        /// single id.
        /// </summary>
        [OperationContract]
        Bankenstamm GetBankenstamm(SecurityUser securityUser, int clearingNumber, int filialId);

        /// <summary>
        /// Takes the whole list in one call and reports one bool for it, not one per entry.
        /// </summary>
        [OperationContract]
        bool UpdateBankenstamm(SecurityUser securityUser, List<Bankenstamm> bankenstammList);

        /// <summary>
        /// When hausbank is omitted, the C# compiler inserts the default null at the call site, so
        /// the service receives null.
        /// </summary>
        [OperationContract]
        List<Stapel> GetAllStapel(SecurityUser securityUser, DateTime from, DateTime to, Hausbank hausbank = null);

        [OperationContract]
        StapelLogFile GetStapelLogFileByStapelId(SecurityUser securityUser, Guid stapelId);

        [OperationContract]
        List<Waehrung> GetAllWaehrung(SecurityUser securityUser);

        [OperationContract]
        Zahlung GetZahlungById(SecurityUser securityUser, Guid zahlungId);

        [OperationContract]
        Task<bool> IsInStapelAsync(SecurityUser securityUser, Guid zahlungId);

        [OperationContract]
        Task<List<IPayment>> GetAllPaymentsAsync(SecurityUser securityUser, bool isUeberwiesen, Hausbank hausbank = null);

        /// <summary>
        /// The filter is declared as a base type; a derived filter instance can only be sent if the
        /// serializer knows its runtime type.
        /// </summary>
        [OperationContract]
        Task<List<IPayment>> GetAllFilteredPaymentsAsync(SecurityUser securityUser, PaymentArchiveFilterBase filter, Hausbank hausbank = null);

        [OperationContract]
        IPayment CheckCodierzeile(SecurityUser securityUser, string codierzeile);

        [OperationContract]
        Zahlung CheckZahlung(SecurityUser securityUser, Zahlung zahlung);

        [OperationContract]
        Zahlung SaveZahlung(SecurityUser securityUser, Zahlung zahlung);

        /// <summary>
        /// UpdatePaymentAsync accepts the payment object, but DeletePaymentAsync below needs the id
        /// together with a ZahlungsArt, so a caller must state which payment kind the id belongs
        /// to.
        /// </summary>
        [OperationContract]
        Task<bool> UpdatePaymentAsync(SecurityUser securityUser, IPayment zahlung);

        [OperationContract]
        Task<bool> DeletePaymentAsync(SecurityUser securityUser, Guid zahlungId, ZahlungsArt paymentType);

        /// <summary>
        /// Validation is on unless the caller passes false for validate.
        /// </summary>
        [OperationContract]
        Task<ZahlungUebermittlungResultat> CreatePaymentFileAsync(SecurityUser securityUser, List<IPayment> zahlungen, Hausbank hausbank, DateTime erstellungsdatum, bool validate = true);

        /// <summary>
        /// Takes the same payments and Hausbank as CreatePaymentFileAsync, plus the transmission
        /// date, order number, format string and the byte content named for a pain.002 status
        /// report.
        /// </summary>
        [OperationContract]
        Task<bool> MarkPaymentAsTransmittedAsync(SecurityUser securityUser, List<IPayment> zahlungen, Hausbank hausbank, DateTime übermittlungsdatum, int auftragNummer, string uebermittlungFormat, byte[] pain002Bytes);

        Task<List<QrPayment>> GetAllQrPaymentsAsync(SecurityUser securityUser, bool isUeberwiesen, Hausbank hausbank = null);

        [OperationContract]
        Task<List<QrPaymentAddress>> GetAllQrPaymentAddressesAsync(SecurityUser securityUser, bool loadInactive = false);

        [OperationContract]
        Task<QrPaymentAddress> SavePaymentAddressAsync(SecurityUser securityUser, QrPaymentAddress qrPaymentAddress);

        [OperationContract]
        Task<QrPaymentAddress> GetQrPaymentAddressByIbanAsync(SecurityUser securityUser, string iban);

        [OperationContract]
        Task<QrPayment> GetQrPaymentByIdAsync(SecurityUser securityUser, Guid qrPaymentId);

        [OperationContract]
        Task<QrPayment> SaveQrPaymentAsync(SecurityUser securityUser, QrPayment qrPayment);

        /// <summary>
        /// Moves the execution date of each payment to the next bank working day where needed.
        /// </summary>
        [OperationContract]
        Task<List<IPayment>> UpdatePaymentsToNextBankWorkingDayAsync(SecurityUser securityUser, List<IPayment> payments);

        [OperationContract]
        Task<BankInstitute> GetByBcNumberAsync(SecurityUser securityUser, int bcNumber);

        [OperationContract]
        List<Zahlungsverbindung> FindAnyZahlungsverbindung(SecurityUser securityUser, string teilnehmerNummer, ZahlungsArt zahlungsArt);

        [OperationContract]
        List<Zahlungsverbindung> GetAllZahlungsverbindung(SecurityUser securityUser);

        /// <summary>
        /// All three flags default to false, so a call with only teilnehmerNummer and zahlungsArt
        /// gets the narrowest selection the service applies.
        /// </summary>
        [OperationContract]
        List<Zahlungsverbindung> GetAllZahlungsverbindungFiltered(SecurityUser securityUser, string teilnehmerNummer, ZahlungsArt zahlungsArt, bool showAllZahlungsArt = false, bool showAllKonten = false, bool showInactive = false);

        [OperationContract]
        Zahlungsverbindung UpdateZahlungsverbindung(SecurityUser securityUser, Zahlungsverbindung zahlungsverbindung);

        /// <summary>
        /// The query is a whole Zahlungsverbindung rather than an id.
        /// </summary>
        [OperationContract]
        Task<Zahlungsverbindung> GetUniqueZahlungsverbindungAsync(SecurityUser securityUser, Zahlungsverbindung zahlungsverbindung);

        [OperationContract]
        Task<List<ZahlungBuchung>> GetAllZahlungBuchungAsync(SecurityUser securityUser, Guid zahlungID);

        [OperationContract]
        List<ZahlungBuchung> GetAllZahlungBuchungByKontoNr(SecurityUser securityUser, string kontoNr, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// The payment type, payment id and reconciliation id are all nullable and default to null,
        /// so a caller passes only the links it has.
        /// </summary>
        [OperationContract]
        Task<ZahlungBuchung> SaveZahlungBuchungAsync(SecurityUser securityUser, ZahlungBuchung zahlungBuchung, ZahlungsArt? paymentType = null, Guid? zahlungID = null, Guid? kontoabgleichId = null);

        [OperationContract]
        Task<bool> DeleteZahlungBuchungAsync(SecurityUser securityUser, Guid buchungID);

        /// <summary>
        /// Returns a string rather than a bool, unlike the other booking operations here.
        /// </summary>
        [OperationContract]
        Task<string> BookPaymentBookingsToBookingAsync(SecurityUser securityUser, List<IPayment> zahlungen);

        [OperationContract]
        Task<List<Kontoauszug>> GetAllKontoabgleichAsync(SecurityUser securityUser, KontoabgleichBank bank, DateTime from, DateTime to);

        /// <summary>
        /// MT940 and camt.053 statements both arrive as text content plus a file name and report
        /// success as a bool.
        /// </summary>
        [OperationContract]
        Task<bool> ImportMt940Async(SecurityUser securityUser, string mt940Content, string fileName);

        [OperationContract]
        Task<bool> ImportCamt053Async(SecurityUser securityUser, string camt053Content, string fileName);

        [OperationContract]
        List<KontoabgleichBank> GetKontoabgleichBankList(SecurityUser securityUser);

        [OperationContract]
        List<ZahlungBuchung> GetAllZahlungBuchungByKontoabgleich(SecurityUser securityUser, Guid kontoabgleichId);

        [OperationContract]
        bool HasPendingZahlungBuchung(SecurityUser securityUser, KontoabgleichBank kontoabgleichBank, DateTime startDate, DateTime endDate);

        #region bank connection (NOVA)

        /// <summary>
        /// Takes no token, unlike most NOVA operations below.
        /// </summary>
        [OperationContract]
        Task<bool> IsBankCommunicationAllowedAsync(SecurityUser securityUser);

        /// <summary>
        /// The position and dataLength arguments let a caller read one stored file in pieces over
        /// several calls, passing a token each time.
        /// </summary>
        [OperationContract]
        Task<byte[]> DownloadFileAsync(SecurityUser securityUser, Guid fileStoreId, int position, int dataLength, string token);

        /// <summary>
        /// The nullable Guid result means a caller must handle a null id.
        /// </summary>
        [OperationContract]
        Task<Guid?> UploadFileAsync(SecurityUser securityUser, string fileName, byte[] content);

        [OperationContract]
        Task<NovaPrivateService.ContractListItemDTO[]> GetContractListAsync(SecurityUser securityUser);

        /// <summary>
        /// The contract edit calls chain by type: CreateContractAsync and ContinueEditContractAsync
        /// both return an EditMetaDataPageDTO, the latter also takes one, and
        /// FinishEditContractAsync ends with metadata pages and returns an InitStateDTO.
        /// </summary>
        [OperationContract]
        Task<NovaPrivateService.EditMetaDataPageDTO> CreateContractAsync(SecurityUser securityUser, string partner, NovaPrivateService.ContractTypeDTO contractType, NovaPrivateService.AuthModeDTO authMode, string token);

        [OperationContract]
        Task<NovaPrivateService.EditMetaDataPageDTO> ContinueEditContractAsync(SecurityUser securityUser, NovaPrivateService.EditMetaDataPageDTO page, string token);

        [OperationContract]
        Task<NovaPrivateService.InitStateDTO> FinishEditContractAsync(SecurityUser securityUser, NovaPrivateService.ContractDetailDTO contractDetail, NovaPrivateService.MetaDataPageDTO[] metaData, string token);

        [OperationContract]
        Task<bool> DeleteContractAsync(SecurityUser securityUser, Guid contractId);

        /// <summary>
        /// Transmitting and receiving take no token and return a TransmissionResultDto.
        /// </summary>
        [OperationContract]
        Task<TransmissionResultDto> TransmitTransactionsAsync(SecurityUser securityUser, Hausbank hausbank, List<IPayment> zahlungList);

        [OperationContract]
        Task<TransmissionResultDto> ReceiveTransactionsAsync(SecurityUser securityUser, KontoabgleichBank hausbank);

        [OperationContract]
        Task<NovaPrivateService.BatchStateDTO> GetBatchStateAsync(SecurityUser securityUser, Guid batchId, string token);

        [OperationContract]
        Task SaveUserInputAsync(SecurityUser securityUser, NovaPrivateService.BatchInputDTO batchInput, string token);

        [OperationContract]
        Task<NovaPrivateService.JobStateDTO> GetJobStateAsync(SecurityUser securityUser, Guid jobId, string token);

        [OperationContract]
        Task LogoutClxNovaAsync(SecurityUser securityUser, string token);

        /// <summary>
        /// Returns a whole file by id in one call, unlike the piecewise DownloadFileAsync above.
        /// </summary>
        [OperationContract]
        Task<byte[]> GetFileContentFromNovaAsync(SecurityUser securityUser, Guid fileId, string token);

        [OperationContract]
        Task<FinishedReceivingTransactionsResult> FinishReceivingTransactionsAsync(SecurityUser securityUser, Guid fileId, NovaPrivateService.SessionTypeDTO fileType, string token);

        /// <summary>
        /// Takes the bank number as a string, while GetByBcNumberAsync takes an int; the nullable
        /// result means no protocol may come back.
        /// </summary>
        [OperationContract]
        Task<NovaPrivateService.ContractTypeDTO?> GetProtocolAsync(SecurityUser securityUser, string bcNummer);

        #endregion
    }
}

/*
 * Defines three persisted data-contract models: a processing run over one or more bank statement
 * files, one record per file handled in such a run, and a scanned QR payment. A run and its files
 * are tied together by KontoauszugDurchlaufId, and both carry MandantId. Each constructor gives
 * the object a fresh Guid key, and the run also starts with empty lists. QrPayment implements
 * IPayment by mapping the interface members onto its own properties; those members are NotMapped,
 * so only the backing properties are stored. IsReference = true keeps shared object references
 * intact during data contract serialization, so navigation cycles don't repeat or loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Banking.QrPayments;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Model of a processing run for processing 1..n camt.054, camt.053 and mt940 files into Kontoauszug
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class KontoauszugDurchlauf : DeleteableBusinessObject
    {
        /// <summary>
        /// Primary key of the run. The constructor fills it with a new Guid, so an unsaved run
        /// already has a unique id; assigning a different value replaces it.
        /// </summary>
        private Guid kontoauszugDurchlaufId;

        /// <summary>
        /// Gets or sets the KontoauszugDurchlaufId
        /// </summary>
        [Key]
        [DataMember]
        public Guid KontoauszugDurchlaufId
        {
            get { return kontoauszugDurchlaufId; }
            set { Set(ref kontoauszugDurchlaufId, value); }
        }

        /// <summary>
        /// Id of the Mandant that owns the run; it is kept as a plain Guid next to the Mandant
        /// navigation property below.
        /// </summary>
        private Guid mandantId;

        /// <summary>
        /// Gets or sets the Mandant ID
        /// </summary>
        [DataMember]
        public Guid MandantId
        {
            get { return mandantId; }
            set { Set(ref mandantId, value); }
        }

        /// <summary>
        /// Gets or sets the File ID
        /// </summary>
        [DataMember]
        public Guid? FileId
        {
            // Nullable, so a run can exist without a file id; the backing field is declared
            // further down among the other fields.
            get { return fileId; }
            set { Set(ref fileId, value); }
        }

        private string content;

        /// <summary>
        /// Gets or sets the contents
        /// </summary>
        [DataMember]
        public string Content
        {
            get { return content; }
            set { Set(ref content, value); }
        }

        /// <summary>
        /// Backing field of FileId; it stays null until a value is assigned.
        /// </summary>
        private Guid? fileId;
        private string kontoNummer;

        /// <summary>
        /// Gets or sets the Kontonummer
        /// </summary>
        [DataMember]
        public string KontoNummer
        {
            get { return kontoNummer; }
            set { Set(() => KontoNummer, ref kontoNummer, value); }
        }

        private Mandant mandant;

        /// <summary>
        /// Navigation to the owning Mandant. It has no DataMember, so data contract serialization
        /// leaves it out and only MandantId travels. Being virtual lets Entity Framework substitute
        /// a lazy-loading proxy.
        /// </summary>
        public virtual Mandant Mandant
        {
            get { return mandant; }
            set { Set(ref mandant, value); }
        }

        /// <summary>
        /// Statements produced by this run. The constructor starts it as an empty list so callers
        /// can add entries at once, but the setter accepts null.
        /// </summary>
        private List<Kontoauszug> kontoauszugList;

        /// <summary>
        /// Gets or sets the Kontoauszug list
        /// </summary>
        [DataMember]
        public List<Kontoauszug> KontoauszugList
        {
            get { return kontoauszugList; }
            set { Set(ref kontoauszugList, value); }
        }

        /// <summary>
        /// Files processed in this run; each entry's KontoauszugDurchlaufId should match this run's
        /// key.
        /// </summary>
        private List<KontoauszugDurchlaufFile> kontoauszugDurchlaufFiles;

        /// <summary>
        /// Gets or sets the list of files
        /// </summary>
        [DataMember]
        public List<KontoauszugDurchlaufFile> KontoauszugDurchlaufFiles
        {
            get { return kontoauszugDurchlaufFiles; }
            set { Set(ref kontoauszugDurchlaufFiles, value); }
        }

        /// <summary>
        /// Creates the key first and then both lists, so a new run is never missing an id or a list
        /// until someone assigns null.
        /// </summary>
        public KontoauszugDurchlauf()
        {
            KontoauszugDurchlaufId = Guid.NewGuid();
            KontoauszugList = new List<Kontoauszug>();
            KontoauszugDurchlaufFiles = new List<KontoauszugDurchlaufFile>();
        }
    }
}

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Model of a single file that was processed during a given processing run
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class KontoauszugDurchlaufFile : DeleteableBusinessObject
    {
        /// <summary>
        /// Primary key of the file record, filled with a new Guid by the constructor.
        /// </summary>
        private Guid kontoauszugDurchlaufFileId;

        /// <summary>
        /// Gets or sets the KontoauszugDurchlaufFileId
        /// </summary>
        [Key]
        [DataMember]
        public Guid KontoauszugDurchlaufFileId
        {
            get { return kontoauszugDurchlaufFileId; }
            set { Set(ref kontoauszugDurchlaufFileId, value); }
        }

        /// <summary>
        /// Links the file to its run by the run's primary key, not by an object reference.
        /// </summary>
        private Guid kontoauszugDurchlaufId;

        /// <summary>
        /// Gets or sets the KontoauszugDurchlaufId
        /// </summary>
        [DataMember]
        public Guid KontoauszugDurchlaufId
        {
            get { return kontoauszugDurchlaufId; }
            set { Set(ref kontoauszugDurchlaufId, value); }
        }

        /// <summary>
        /// Id of the Mandant for this file, kept separately from the run's MandantId.
        /// </summary>
        private Guid mandantId;

        /// <summary>
        /// Gets or sets the MandantId
        /// </summary>
        [DataMember]
        public Guid MandantId
        {
            get { return mandantId; }
            set { Set(ref mandantId, value); }
        }

        private string fileName;

        /// <summary>
        /// Gets or sets the FileName
        /// </summary>
        [DataMember]
        public string FileName
        {
            get { return fileName; }
            set { Set(ref fileName, value); }
        }

        /// <summary>
        /// Raw text of the processed file.
        /// </summary>
        private string content;

        /// <summary>
        /// Gets or sets the content
        /// </summary>
        [DataMember]
        public string Content
        {
            get { return content; }
            set { Set(ref content, value); }
        }

        private Mandant mandant;
        /// <summary>
        /// Backing field of ImportStatus; it keeps the enum's default value until the import result
        /// is set.
        /// </summary>
        private KontoauszugImportStatus importStatus;

        /// <summary>
        /// Only the key is initialised here, so FileName, Content and ImportStatus stay at their
        /// defaults until filled.
        /// </summary>
        public KontoauszugDurchlaufFile()
        {
            KontoauszugDurchlaufFileId = Guid.NewGuid();
        }

        /// <summary>
        /// status of the import of this file
        /// </summary>
        [DataMember]
        public KontoauszugImportStatus ImportStatus
        {
            get { return importStatus; }
            set { Set(ref importStatus, value); }
        }
    }
}

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Model which represent details of a qr payment scanned into the QPayment App
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class QrPayment : DeleteableBusinessObject, IPayment
    {
        /// <summary>
        /// Primary key, filled with a new Guid by the constructor and exposed to IPayment as
        /// PaymentId.
        /// </summary>
        private Guid qrPaymentId;

        [DataMember]
        [Key]
        public Guid QrPaymentId
        {
            get { return qrPaymentId; }
            set { Set(ref qrPaymentId, value); }
        }

        private Guid mandantId;

        [DataMember]
        public Guid MandantId
        {
            get { return mandantId; }
            set { Set(ref mandantId, value); }
        }

        private Mandant mandant;

        /// <summary>
        /// Unlike the run's Mandant, this navigation carries DataMember and is serialized with the
        /// payment.
        /// </summary>
        [DataMember]
        public Mandant Mandant
        {
            get { return mandant; }
            set { Set(ref mandant, value); }
        }

        private Guid hausbankId;

        /// <summary>
        /// Id of the house bank the payment is sent from; IPayment reads and writes it as
        /// HomeBankId.
        /// </summary>
        [DataMember]
        public Guid HausbankId
        {
            get { return hausbankId; }
            set { Set(ref hausbankId, value); }
        }

        private Hausbank hausbank;

        [DataMember]
        public Hausbank Hausbank
        {
            get { return hausbank; }
            set { Set(ref hausbank, value); }
        }

        private DateTime executionDate;

        /// <summary>
        /// The constructor presets this to the result of GetNextBankwerktag for today's local date.
        /// </summary>
        [DataMember]
        public DateTime ExecutionDate
        {
            get { return executionDate; }
            set { Set(ref executionDate, value); }
        }

        /// <summary>
        /// When a qr payment get transmitted by the sent orders command this date is assigned
        /// </summary>
        private DateTime? transmitDate;

        [DataMember]
        public DateTime? TransmitDate
        {
            get { return transmitDate; }
            set { Set(ref transmitDate, value); }
        }

        /// <summary>
        /// MaxLength limits these QR fields to the given number of characters for validation and
        /// column size.
        /// </summary>
        private string qrType;

        /// <summary>
        /// first section for format serviceTag + «HRC» content
        /// </summary>
        [DataMember]
        [MaxLength(3)]
        public string QrType
        {
            get { return qrType; }
            set { Set(ref qrType, value); }
        }

        private string version;

        /// <summary>
        /// second section (e.g. 0100)
        /// </summary>
        [DataMember]
        [MaxLength(4)]
        public string Version
        {
            get { return version; }
            set { Set(ref version, value); }
        }

        private string coding;

        /// <summary>
        /// third section (e.g 1)
        /// </summary>
        [DataMember]
        [MaxLength(1)]
        public string Coding
        {
            get { return coding; }
            set { Set(ref coding, value); }
        }

        private Guid paymentReceiverAddressId;

        [DataMember]
        [ForeignKey("PaymentReceiverAddress")]
        public Guid PaymentReceiverAddressId
        {
            get { return paymentReceiverAddressId; }
            set { Set(ref paymentReceiverAddressId, value); }
        }

        private QrPaymentAddress paymentReceiverAddress;

        [DataMember]
        public QrPaymentAddress PaymentReceiverAddress
        {
            get { return paymentReceiverAddress; }
            set { Set(ref paymentReceiverAddress, value); }
        }

        private decimal amount;

        /// <summary>
        /// amount of the payment
        /// </summary>
        [DataMember]
        public decimal Amount
        {
            get { return amount; }
            set { Set(ref amount, value); }
        }

        private string currency;

        /// <summary>
        /// currency of the payment
        /// </summary>
        [DataMember]
        [MaxLength(3)]
        public string Currency
        {
            get { return currency; }
            set { Set(ref currency, value); }
        }


        private QrReferenceType referenceType;

        [DataMember]
        public QrReferenceType ReferenceType
        {
            get { return referenceType; }
            set { Set(ref referenceType, value); }
        }


        /// <summary>
        /// reference number (maximal 27 Alphanumerical Characters for a SCOR Reference) (determines the ReferenceType)
        /// </summary>
        private string referenceNumber;

        /// <summary>
        /// Assigning ReferenceNumber also derives ReferenceType from it, as traced in the setter
        /// below.
        /// </summary>
        [DataMember]
        [MaxLength(27)]
        public string ReferenceNumber
        {
            get { return referenceNumber; }
            set
            {
                // The value is stored first; the reference type is then recomputed on every
                // assignment, even if the number did not change.
                Set(ref referenceNumber, value);
                // Null, empty or whitespace gives NoReference. A trimmed value that starts with
                // "RF" in any case, such as " rf18 5390", gives CreditorReference, and anything
                // else, such as "210000000003139471430009017", gives QrReference. A later direct
                // assignment to ReferenceType overrides this derived value.
                ReferenceType = string.IsNullOrWhiteSpace(value) ? QrReferenceType.NoReference
                    : value.Trim().StartsWith("RF", StringComparison.OrdinalIgnoreCase) ? QrReferenceType.CreditorReference : QrReferenceType.QrReference;
            }
        }


        private string unstructuredPaymentInformation;

        /// <summary>
        /// unstructured Payment Information: Text further payment information
        /// some of them are blank
        /// </summary>
        [DataMember]
        [MaxLength(140)]
        public string UnstructuredPaymentInformation
        {
            get { return unstructuredPaymentInformation; }
            set { Set(ref unstructuredPaymentInformation, value); }
        }

        private string trailer;

        /// <summary>
        /// Indicator for the end of the payment section, Post-processing mark (always EPD value), Obligatory value.
        /// </summary>
        [DataMember]
        [MaxLength(3)]
        public string Trailer
        {
            get { return trailer; }
            set { Set(ref trailer, value); }
        }

        private string invoiceInformation;

        /// <summary>
        /// refers to a bill and can be filled out freely by the invoice issuer
        /// </summary>
        [DataMember]
        [MaxLength(140)]
        public string InvoiceInformation
        {
            get { return invoiceInformation; }
            set { Set(ref invoiceInformation, value); }
        }

        private string av1Parameter;
        private string av2Parameter;

        /// <summary>
        /// Alternative Procedure Parameter, Maximum 100 Characters
        /// </summary>
        [DataMember]
        [MaxLength(100)]
        public string Av1Parameter
        {
            get { return av1Parameter; }
            set { Set(ref av1Parameter, value); }
        }

        /// <summary>
        /// Alternative Procedure Parameter, Maximum 100 Characters
        ///  In the AV1 parameter,these 100 characters are taken up by the data of a single alternative procedure
        /// </summary>
        [DataMember]
        [MaxLength(100)]
        public string Av2Parameter
        {
            get { return av2Parameter; }
            set { Set(ref av2Parameter, value); }
        }

        private string iban;

        /// <summary>
        /// Account of the payment receiver, limited to 21 characters.
        /// </summary>
        [DataMember]
        [MaxLength(21)]
        public string Iban
        {
            get { return iban; }
            set { Set(ref iban, value); }
        }

        /// <summary>
        /// AddressType through Country keep address data inline on the payment, apart from
        /// PaymentReceiverAddress. Note that ZipCode is an int? here but a string on
        /// QrPaymentAddress.
        /// </summary>
        private string addressType; //Version 1 (<= PowerQR v0.6.3) Legacy fields

        [DataMember]
        public string AddressType
        {
            get { return addressType; }
            set { Set(ref addressType, value); }
        }

        private string name;

        [DataMember]
        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        private string street;

        [DataMember]
        public string Street
        {
            get { return street; }
            set { Set(ref street, value); }
        }


        private string streetNumber;

        [DataMember]
        public string StreetNumber
        {
            get { return streetNumber; }
            set { Set(ref streetNumber, value); }
        }

        private int? zipCode;

        [DataMember]
        public int? ZipCode
        {
            get { return zipCode; }
            set { Set(ref zipCode, value); }
        }

        private string city;

        [DataMember]
        public string City
        {
            get { return city; }
            set { Set(ref city, value); }
        }

        private string country;

        [DataMember]
        public string Country
        {
            get { return country; }
            set { Set(ref country, value); }
        }

        private bool isScannedByApp;

        /// <summary>
        /// Flag that tells whether the payment record was scanned by the app.
        /// </summary>
        [DataMember]
        public bool IsScannedByApp
        {
            get { return isScannedByApp; }
            set { Set(ref isScannedByApp, value); }
        }

        #region IPayment

        /// <summary>
        /// Alias of QrPaymentId for IPayment; reads and writes pass straight through, and NotMapped
        /// keeps it out of the stored columns.
        /// </summary>
        [NotMapped]
        public Guid PaymentId
        {
            get { return QrPaymentId; }
            set { QrPaymentId = value; }
        }

        /// <summary>
        /// Alias of HausbankId for IPayment, with the same pass-through behaviour.
        /// </summary>
        [NotMapped]
        public Guid HomeBankId
        {
            get { return HausbankId; }
            set { HausbankId = value; }
        }

        private decimal amountChf;

        /// <summary>
        /// Amount in CHF, stored separately from Amount; nothing in this class converts between the
        /// two.
        /// </summary>
        [DataMember]
        public decimal AmountChf
        {
            get { return amountChf; }
            set { Set(ref amountChf, value); }
        }

        private bool isBookedToBooking;

        [DataMember]
        public bool IsBookedToBooking
        {
            get { return isBookedToBooking; }
            set { Set(ref isBookedToBooking, value); }
        }

        private bool isBookingInformationCorrect;

        [DataMember]
        public bool IsBookingInformationCorrect
        {
            get { return isBookingInformationCorrect; }
            set { Set(ref isBookingInformationCorrect, value); }
        }

        private ICollection<Stapel> stapels;

        [DataMember]
        public ICollection<Stapel> Stapels
        {
            // Creates an empty list the first time it is read, so the getter never returns null.
            // Assigning null just makes the next read create a new empty list.
            get { return stapels ?? (stapels = new List<Stapel>()); }
            set { Set(ref stapels, value); }
        }

        /// <summary>
        /// IPayment alias of Stapels, so it shares the same lazily created list.
        /// </summary>
        [NotMapped]
        public ICollection<Stapel> PaymentStacks
        {
            get { return Stapels; }
            set { Stapels = value; }
        }

        [NotMapped]
        public string CurrencySign
        {
            // Returns the currency code as stored, not a symbol.
            get { return Currency; }
        }

        [NotMapped]
        public IPaymentAddress PaymentAddress
        {
            // Exposes the linked PaymentReceiverAddress, not the inline legacy address fields.
            get { return PaymentReceiverAddress; }
        }

        [NotMapped]
        public ZahlungsArt PaymentType
        {
            // Always reports this payment as a QR payment slip.
            get { return ZahlungsArt.QrEinzahlungsschein; }
        }

        [NotMapped]
        public bool IsPayrollPayment
        {
            // A QR payment is never a payroll payment.
            get { return false; }
        }

        [NotMapped]
        public string PaymentInfo
        {
            // Maps the unstructured payment information onto the IPayment payment text.
            get { return UnstructuredPaymentInformation; }
        }

        #endregion

        public QrPayment()
        {
            QrPaymentId = Guid.NewGuid();
            // DateTime.Now.Date is midnight of the local date, so the default depends on the
            // machine's time zone and clock.
            ExecutionDate = DateTime.Now.Date.GetNextBankwerktag();
        }
    }
}

/*
 * Represents a payment connection owned by a Mandant. It holds the receiving bank's details, a
 * payment type, a participant number, and the account and address of the party paid. It is an
 * Entity Framework entity and a data contract, and its properties write through the inherited Set
 * method with StringLength limits whose messages come from BankingLocalization. The
 * IPaymentAddress members at the end are unmapped aliases over the same properties. A write
 * through either name therefore lands in one field and is persisted once. Each new instance gets a
 * fresh Guid as its key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Zahlungsverbindung
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    public class Zahlungsverbindung : DeleteableBusinessObject, IPaymentAddress
    {
        #region Fields
        /// <summary>
        /// Key of the connection. It is filled in the constructor, so an instance has an identity
        /// before it is saved.
        /// </summary>
        private Guid zahlungsverbindungID;
        private Guid mandantID;
        /// <summary>
        /// Nullable, so an unknown BC number stays null instead of 0.
        /// </summary>
        private int? bcNummer;
        private int bankFilialeNr;
        private string bankSwift;
        private string bankKurzbezeichnung;
        private string bankInstitut;
        private string bankDomizil;
        private string bankStrasse;
        private string bankPLZ;
        private string bankOrt;
        private string bankLand;
        /// <summary>
        /// Holds a ZahlungsArt value, which defaults to the enum's zero value.
        /// </summary>
        private ZahlungsArt zahlungsArt;
        private string teilnehmernummer;
        private string zugunstenVonKonto;
        private string zugunstenVonName;
        private string zugunstenVonAdresse;
        private string zugunstenVonStrasse;
        private string zugunstenVonPLZ;
        private string zugunstenVonOrt;
        private string zugunstenVonLand;
        /// <summary>
        /// Its property is NotMapped, so the flag is serialized but never stored. After loading
        /// from the database it is false until set again.
        /// </summary>
        private bool zugunstenVonKontoIsIBAN;
        private bool isBank;
        private bool deactivated;
        /// <summary>
        /// Navigation to the owning Mandant, alongside the mandantID value.
        /// </summary>
        private Mandant mandant;
        #endregion

        #region Constructor
        public Zahlungsverbindung()
        {
            // Assigned through the property, so the write goes through Set. DataContractSerializer
            // does not run this constructor, so deserialized instances keep the ID from the data.
            this.ZahlungsverbindungID = Guid.NewGuid();
        }
        #endregion

        #region Properties
        /// <summary>
        /// ID der Zahlungsverbindung
        /// </summary>
        [Key]
        [DataMember]
        public Guid ZahlungsverbindungID
        {
            get { return this.zahlungsverbindungID; }
            // Marked [Key]. The Id member of IPaymentAddress reads and writes this same value.
            set { this.Set(() => this.ZahlungsverbindungID, ref this.zahlungsverbindungID, value); }
        }

        /// <summary>
        /// ID des Mandanten
        /// </summary>
        [Index]
        [DataMember]
        public Guid MandantID
        {
            get { return this.mandantID; }
            // [Index] makes Entity Framework create a database index on this column.
            set { this.Set(() => this.MandantID, ref this.mandantID, value); }
        }

        /// <summary>
        /// BC-Nummer
        /// </summary>
        [DataMember]
        public int? BCNummer
        {
            get { return this.bcNummer; }
            // Null means no BC number, while BankFilialeNr falls back to 0.
            set { this.Set(() => this.BCNummer, ref this.bcNummer, value); }
        }

        /// <summary>
        /// Filiale-Nr der Bank
        /// </summary>
        [DataMember]
        public int BankFilialeNr
        {
            get { return this.bankFilialeNr; }
            set { this.Set(() => this.BankFilialeNr, ref this.bankFilialeNr, value); }
        }

        /// <summary>
        /// SWIFT der Bank
        /// </summary>
        [DataMember]
        [StringLength(14, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength14")]
        public string BankSwift
        {
            get { return this.bankSwift; }
            // At most 14 characters, the same limit as Bankenstamm.Swift.
            set { this.Set(() => this.BankSwift, ref this.bankSwift, value); }
        }

        /// <summary>
        /// Kurzbezeichnung der Bank
        /// </summary>
        [DataMember]
        [StringLength(15, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength15")]
        public string BankKurzbezeichnung
        {
            get { return this.bankKurzbezeichnung; }
            set { this.Set(() => this.BankKurzbezeichnung, ref this.bankKurzbezeichnung, value); }
        }

        /// <summary>
        /// Institut der Bank
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string BankInstitut
        {
            get { return this.bankInstitut; }
            // Limited to 35 characters, while Bankenstamm.Institut allows 60. A longer institute
            // name from there fails validation here.
            set { this.Set(() => this.BankInstitut, ref this.bankInstitut, value); }
        }

        /// <summary>
        /// Domizil der Bank
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string BankDomizil
        {
            get { return this.bankDomizil; }
            set { this.Set(() => this.BankDomizil, ref this.bankDomizil, value); }
        }

        /// <summary>
        /// Strasse der Bank
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string BankStrasse
        {
            get { return this.bankStrasse; }
            set { this.Set(() => this.BankStrasse, ref this.bankStrasse, value); }
        }

        /// <summary>
        /// PLZ der Bank
        /// </summary>
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string BankPLZ
        {
            get { return this.bankPLZ; }
            // At most 10 characters, while Bankenstamm.PLZ has no length limit.
            set { this.Set(() => this.BankPLZ, ref this.bankPLZ, value); }
        }

        /// <summary>
        /// Ort der Bank
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string BankOrt
        {
            get { return this.bankOrt; }
            set { this.Set(() => this.BankOrt, ref this.bankOrt, value); }
        }

        /// <summary>
        /// Land der Bank
        /// </summary>
        [DataMember]
        [StringLength(3, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength3")]
        public string BankLand
        {
            get { return this.bankLand; }
            // Up to 3 characters, one more than Bankenstamm.LandCode allows.
            set { this.Set(() => this.BankLand, ref this.bankLand, value); }
        }

        /// <summary>
        /// Zahlungsart
        /// </summary>
        [DataMember]
        public ZahlungsArt ZahlungsArt
        {
            get { return this.zahlungsArt; }
            set { this.Set(() => this.ZahlungsArt, ref this.zahlungsArt, value); }
        }

        /// <summary>
        /// Teilnehmernummer
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string Teilnehmernummer
        {
            get { return this.teilnehmernummer; }
            // Raw text of up to 35 characters with no parsing or check digit test here. The
            // Teilnehmer class splits such numbers into parts.
            set { this.Set(() => this.Teilnehmernummer, ref this.teilnehmernummer, value); }
        }

        /// <summary>
        /// Kontonummer des Zeichnungsberechtigten
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string ZugunstenVonKonto
        {
            get { return this.zugunstenVonKonto; }
            // Holds an IBAN or another account number. ZugunstenVonKontoIsIBAN tells which, and
            // Iban below returns this value in either case.
            set { this.Set(() => this.ZugunstenVonKonto, ref this.zugunstenVonKonto, value); }
        }

        /// <summary>
        /// Name des Zeichnungsberechtigten
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string ZugunstenVonName
        {
            get { return this.zugunstenVonName; }
            set { this.Set(() => this.ZugunstenVonName, ref this.zugunstenVonName, value); }
        }

        /// <summary>
        /// Adresse des Zeichnungsberechtigten
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string ZugunstenVonAdresse
        {
            get { return this.zugunstenVonAdresse; }
            set { this.Set(() => this.ZugunstenVonAdresse, ref this.zugunstenVonAdresse, value); }
        }

        /// <summary>
        /// Strasse des Zeichnungsberechtigten
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string ZugunstenVonStrasse
        {
            get { return this.zugunstenVonStrasse; }
            set { this.Set(() => this.ZugunstenVonStrasse, ref this.zugunstenVonStrasse, value); }
        }

        /// <summary>
        /// PLZ des Zeichnungsberechtigten
        /// </summary>
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string ZugunstenVonPLZ
        {
            get { return this.zugunstenVonPLZ; }
            set { this.Set(() => this.ZugunstenVonPLZ, ref this.zugunstenVonPLZ, value); }
        }

        /// <summary>
        /// Ort des Zeichnungsberechtigten
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string ZugunstenVonOrt
        {
            get { return this.zugunstenVonOrt; }
            set { this.Set(() => this.ZugunstenVonOrt, ref this.zugunstenVonOrt, value); }
        }

        /// <summary>
        /// Land des Zeichnungsberechtigten
        /// </summary>
        [DataMember]
        [StringLength(3, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength3")]
        public string ZugunstenVonLand
        {
            get { return this.zugunstenVonLand; }
            set { this.Set(() => this.ZugunstenVonLand, ref this.zugunstenVonLand, value); }
        }

        /// <summary>
        /// Kontonummer ist IBAN
        /// </summary>
        [NotMapped]
        [DataMember]
        public bool ZugunstenVonKontoIsIBAN
        {
            get { return this.zugunstenVonKontoIsIBAN; }
            // NotMapped but marked DataMember, so the flag is sent to clients but not stored in
            // the database.
            set { this.Set(() => this.ZugunstenVonKontoIsIBAN, ref this.zugunstenVonKontoIsIBAN, value); }
        }

        /// <summary>
        /// IsBank
        /// </summary>
        [DataMember]
        public bool IsBank
        {
            get { return this.isBank; }
            // IsBank and Deactivated are plain persisted flags, and no code in this class reads
            // them.
            set { this.Set(() => this.IsBank, ref this.isBank, value); }
        }

        /// <summary>
        /// Deactivated
        /// </summary>
        [DataMember]
        public bool Deactivated
        {
            get { return this.deactivated; }
            set { this.Set(() => this.Deactivated, ref this.deactivated, value); }
        }

        public virtual Mandant Mandant
        {
            get { return this.mandant; }
            // Virtual, so Entity Framework proxies can override it for lazy loading. Without
            // DataMember it is left out of serialization.
            set { this.Set(() => this.Mandant, ref this.mandant, value); }
        }

        /// <summary>
        /// Computed each time and neither stored nor serialized, because it has NotMapped and no
        /// DataMember.
        /// </summary>
        [NotMapped]
        public string FullAddress
        {
            // Joins the name, the optional address and street, then PLZ and Ort. An empty address
            // part is skipped with its separator: name "N", address empty, street "S 1", PLZ
            // "8000" and Ort "O" give "N, S 1, 8000 O". A null name is joined as empty text, so
            // the result can start with ", ".
            get { return this.ZugunstenVonName + ", " + (!string.IsNullOrEmpty(this.ZugunstenVonAdresse) ? this.ZugunstenVonAdresse + ", " : string.Empty) + (!string.IsNullOrEmpty(this.ZugunstenVonStrasse) ? this.ZugunstenVonStrasse + ", " : string.Empty) + this.ZugunstenVonPLZ + " " + this.ZugunstenVonOrt; }
        }
        #endregion

        #region IPaymentAddress

        /// <summary>
        /// The IPaymentAddress members are NotMapped, so they get no second column. Lacking
        /// DataMember, they are not serialized; only the properties behind them are.
        /// </summary>
        [NotMapped]
        public Guid Id
        {
            get { return this.ZahlungsverbindungID; }
            // Writing Id replaces the entity key ZahlungsverbindungID.
            set { this.ZahlungsverbindungID = value; }
        }

        [NotMapped]
        public string Iban
        {
            get { return this.ZugunstenVonKonto; }
            // Sets ZugunstenVonKonto without changing ZugunstenVonKontoIsIBAN, so that flag has to
            // be kept in step separately.
            set { this.ZugunstenVonKonto = value; }
        }

        [NotMapped]
        public string PaymentSlipAccountNumber
        {
            get { return this.Teilnehmernummer; }
            // Alias for the raw Teilnehmernummer, so its 35-character limit applies when
            // validated.
            set { this.Teilnehmernummer = value; }
        }

        [NotMapped]
        public string Name
        {
            get { return this.ZugunstenVonName; }
            // Name, ZipCode and City forward to the beneficiary fields, not to the bank fields.
            set { this.ZugunstenVonName = value; }
        }

        [NotMapped]
        public string ZipCode
        {
            get { return this.ZugunstenVonPLZ; }
            set { this.ZugunstenVonPLZ = value; }
        }

        [NotMapped]
        public string City
        {
            get { return this.ZugunstenVonOrt; }
            // Maps to ZugunstenVonOrt. IPaymentAddress has no alias here for address, street or
            // country.
            set { this.ZugunstenVonOrt = value; }
        }
        #endregion
    }
}

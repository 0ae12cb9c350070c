/*
 * Holds one house bank account of a mandant for persistence and data contract serialization:
 * identifying keys, bank institution data, account and ledger numbers, the ordering party's
 * address and statement download settings. Every setter stores its value through the inherited Set
 * helper. Data annotation attributes mark the key, an index, the currency foreign key, members
 * that are not persisted, and length limits that carry localized error messages. The NotMapped
 * members still carry DataMember, so they travel with the object but are not stored. The
 * constructor fills in defaults, so a new instance already has an id, type, IBAN flag, DTA
 * participant, currency and entry limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so an object
    /// reached twice in one graph is written once and referenced afterwards. An example is the same
    /// Waehrung shared by several banks.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Hausbank: DeleteableBusinessObject
    {
        private Guid hausbankID;
        /// <summary>
        /// Primary key; the constructor assigns a fresh Guid, so a new instance has its key before
        /// it is ever saved.
        /// </summary>
        [Key]
        [DataMember]
        public Guid HausbankID
        {
            get => hausbankID;
            set => Set(() => HausbankID, ref hausbankID, value);
        }

        private Guid mandantID;
        /// <summary>
        /// Indexed id of the owning mandant; the Mandant navigation below has no DataMember, so
        /// only this id is serialized.
        /// </summary>
        [Index]
        [DataMember]
        public Guid MandantID
        {
            get => mandantID;
            set => Set(() => MandantID, ref mandantID, value);
        }

        private string kurzbezeichnung;
        /// <summary>
        /// At most 10 characters under data annotation validation, with the localized
        /// ErrorMaxLength10 message on failure; the other StringLength members below follow the
        /// same pattern with their own limits.
        /// </summary>
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization),
                            ErrorMessageResourceName = "ErrorMaxLength10")]
        public string Kurzbezeichnung
        {
            get => kurzbezeichnung;
            set => Set(() => Kurzbezeichnung, ref kurzbezeichnung, value);
        }

        private Guid? bankschluesselId;
        /// <summary>
        /// Nullable, unlike the other ids here. Like DownloadFileType, MaxAccountEntries and
        /// IgnoreAccountingServicerReference, its setter uses the Set overload without a property
        /// expression.
        /// </summary>
        [DataMember]
        public Guid? BankschluesselId
        {
            get => bankschluesselId;
            set => Set(ref bankschluesselId, value);
        }

        private string bankschluessel;
        [DataMember]
        public string Bankschluessel
        {
            get => bankschluessel;
            set => Set(() => Bankschluessel, ref bankschluessel, value);
        }

        private HausbankType hausbankType;
        [DataMember]
        public HausbankType HausbankType
        {
            get => hausbankType;
            set => Set(() => HausbankType, ref hausbankType, value);
        }

        private int bcNummer;
        [DataMember]
        public int BCNummer
        {
            get => bcNummer;
            set => Set(() => BCNummer, ref bcNummer, value);
        }

        private int filialeID;
        [DataMember]
        public int FilialeID
        {
            get => filialeID;
            set => Set(() => FilialeID, ref filialeID, value);
        }

        private string bankInstitut;
        [DataMember]
        public string BankInstitut
        {
            get => bankInstitut;
            set => Set(() => BankInstitut, ref bankInstitut, value);
        }

        private string bankPLZ;
        [DataMember]
        public string BankPLZ
        {
            get => bankPLZ;
            set => Set(() => BankPLZ, ref bankPLZ, value);
        }

        private string bankOrt;
        [DataMember]
        public string BankOrt
        {
            get => bankOrt;
            set => Set(() => BankOrt, ref bankOrt, value);
        }

        private string bankURL;
        /// <summary>
        /// Up to 400 characters, the longest limit on this class.
        /// </summary>
        [DataMember]
        [StringLength(400, ErrorMessageResourceType = typeof(BankingLocalization),
                                            ErrorMessageResourceName = "ErrorMaxLength400")]
        public string BankURL
        {
            get => bankURL;
            set => Set(() => BankURL, ref bankURL, value);
        }

        private string waehrungsCode;
        /// <summary>
        /// Names Waehrung as the navigation this code belongs to. The constructor sets the code to
        /// Waehrung.Chf, so new banks default to CHF, while the Waehrung navigation itself stays
        /// null until it is assigned or loaded.
        /// </summary>
        [DataMember]
        [ForeignKey("Waehrung")]
        public string WaehrungsCode
        {
            get => waehrungsCode;
            set => Set(() => WaehrungsCode, ref waehrungsCode, value);
        }

        private Waehrung waehrung;
        /// <summary>
        /// Virtual so Entity Framework can override it for lazy loading; Mandant below is declared
        /// the same way.
        /// </summary>
        [DataMember]
        public virtual Waehrung Waehrung
        {
            get => waehrung;
            set => Set(() => Waehrung, ref waehrung, value);
        }

        private bool isIban;
        [DataMember]
        public bool IsIban
        {
            get => isIban;
            set => Set(() => IsIban, ref isIban, value);
        }

        private string bankKonto;
        /// <summary>
        /// 34 characters is the maximum IBAN length, which fits the IsIban default of true.
        /// </summary>
        [DataMember]
        [StringLength(34, ErrorMessageResourceType = typeof(BankingLocalization),
                            ErrorMessageResourceName = "ErrorMaxLength34")]
        public string BankKonto
        {
            get => bankKonto;
            set => Set(() => BankKonto, ref bankKonto, value);
        }

        private string taxKonto;
        [DataMember]
        [StringLength(12, ErrorMessageResourceType = typeof(BankingLocalization),
                            ErrorMessageResourceName = "ErrorMaxLength9")]
        public string TaxKonto
        {
            get => taxKonto;
            set => Set(() => TaxKonto, ref taxKonto, value);
        }

        private string sachkonto;
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization),
                                    ErrorMessageResourceName = "ErrorMaxLength10")]
        public string Sachkonto
        {
            get => sachkonto;
            set => Set(() => Sachkonto, ref sachkonto, value);
        }

        private string accountText;
        /// <summary>
        /// Not stored in the database but still serialized, so a value set here exists only on the
        /// instance and its transferred copies; IsDefault and UsedCount below behave the same way.
        /// </summary>
        [DataMember]
        [NotMapped]
        public string AccountText
        {
            get => accountText;
            set => Set(() => AccountText, ref accountText, value);
        }

        private string dtaTeilnehmer;
        /// <summary>
        /// The constructor's default "ISO20022" is 8 characters and fits within the 10-character
        /// limit.
        /// </summary>
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization),
                            ErrorMessageResourceName = "ErrorMaxLength10")]
        public string DtaTeilnehmer
        {
            get => dtaTeilnehmer;
            set => Set(() => DtaTeilnehmer, ref dtaTeilnehmer, value);
        }

        private int? belastungsAnzeigeID;
        [DataMember]
        public int? BelastungsAnzeigeID
        {
            get => belastungsAnzeigeID;
            set => Set(() => BelastungsAnzeigeID, ref belastungsAnzeigeID, value);
        }

        private bool isLohnzahlung;
        [DataMember]
        public bool IsLohnzahlung
        {
            get => isLohnzahlung;
            set => Set(() => IsLohnzahlung, ref isLohnzahlung, value);
        }

        private string auftraggeberName;
        [DataMember]
        [StringLength(100, ErrorMessageResourceType = typeof(BankingLocalization),
                            ErrorMessageResourceName = "ErrorMaxLength100")]
        public string AuftraggeberName
        {
            get => auftraggeberName;
            set => Set(() => AuftraggeberName, ref auftraggeberName, value);
        }

        private string auftraggeberAdresse;
        [DataMember]
        [StringLength(100, ErrorMessageResourceType = typeof(BankingLocalization),
                                    ErrorMessageResourceName = "ErrorMaxLength100")]
        public string AuftraggeberAdresse
        {
            get => auftraggeberAdresse;
            set => Set(() => AuftraggeberAdresse, ref auftraggeberAdresse, value);
        }

        private string auftraggeberStrasse;
        [DataMember]
        [StringLength(100, ErrorMessageResourceType = typeof(BankingLocalization),
                            ErrorMessageResourceName = "ErrorMaxLength100")]
        public string AuftraggeberStrasse
        {
            get => auftraggeberStrasse;
            set => Set(() => AuftraggeberStrasse, ref auftraggeberStrasse, value);
        }

        private string auftraggeberPLZ;
        /// <summary>
        /// Still stored and serialized as a string; AuftraggeberPlzNeu holds the number form, and
        /// this class does not keep the two in step.
        /// </summary>
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization),
                            ErrorMessageResourceName = "ErrorMaxLength10")]
        [Obsolete("Use AuftraggeberPlzNeu")]
        public string AuftraggeberPLZ
        {
            get => auftraggeberPLZ;
            set => Set(() => AuftraggeberPLZ, ref auftraggeberPLZ, value);
        }

        private int? auftraggeberPlzNeu;
        [DataMember]
        public int? AuftraggeberPlzNeu
        {
            get => auftraggeberPlzNeu;
            set => Set(() => AuftraggeberPlzNeu, ref auftraggeberPlzNeu, value);
        }

        private string auftraggeberOrt;
        [DataMember]
        [StringLength(100, ErrorMessageResourceType = typeof(BankingLocalization),
                     ErrorMessageResourceName = "ErrorMaxLength100")]
        public string AuftraggeberOrt
        {
            get => auftraggeberOrt;
            set => Set(() => AuftraggeberOrt, ref auftraggeberOrt, value);
        }

        private int auftragNummer;
        [DataMember]
        public int AuftragNummer
        {
            get => auftragNummer;
            set => Set(() => AuftragNummer, ref auftragNummer, value);
        }

        private bool deactivated;
        [DataMember]
        public bool Deactivated
        {
            get => deactivated;
            set => Set(() => Deactivated, ref deactivated, value);
        }

        private bool isDefault;
        [DataMember]
        [NotMapped]
        public bool IsDefault
        {
            get => isDefault;
            set => Set(() => IsDefault, ref isDefault, value);
        }

        private int usedCount;
        [DataMember]
        [NotMapped]
        public int UsedCount
        {
            get => usedCount;
            set => Set(() => UsedCount, ref usedCount, value);
        }

        /// <summary>
        /// The constructor gives it no default, so it starts as the enum's zero value.
        /// </summary>
        private HausbankDownloadFileType downloadFileType;
        [DataMember]
        public HausbankDownloadFileType DownloadFileType
        {
            get => downloadFileType;
            set => Set(ref downloadFileType, value);
        }

        private int? maxAccountEntries;
        /// <summary>
        /// Nullable; new instances start at 20 from the constructor.
        /// </summary>
        [DataMember]
        public int? MaxAccountEntries
        {
            get => maxAccountEntries;
            set => Set(ref maxAccountEntries, value);
        }

        /// <summary>
        /// The field and property names differ; serialization and mapping use the property name
        /// IgnoreAccountingServicerReference. The false initializer is the same as the default for
        /// bool.
        /// </summary>
        private bool ignoreAccountServicerReference = false;
        [DataMember]
        public bool IgnoreAccountingServicerReference
        {
            get => ignoreAccountServicerReference;
            set => Set(ref ignoreAccountServicerReference, value);
        }

        private Mandant mandant;
        /// <summary>
        /// No DataMember, so the owning Mandant is left out of data contract serialization;
        /// QrPayments below is excluded the same way.
        /// </summary>
        public virtual Mandant Mandant
        {
            get => mandant;
            set => Set(() => Mandant, ref mandant, value);
        }

        private ICollection<QrPayment> qrPayments;
        public ICollection<QrPayment> QrPayments
        {
            get => qrPayments;
            // The setter copies the given collection into a new List, so later changes to the
            // caller's collection are not seen here. A null value makes the List constructor throw
            // ArgumentNullException. The constructor never sets this field, so it stays null until
            // a value is assigned.
            set => Set(ref qrPayments, new List<QrPayment>(value));
        }

        /// <summary>
        /// Data contract deserialization does not run constructors, so these defaults apply only to
        /// objects created with new.
        /// </summary>
        public Hausbank()
        {
            HausbankID = Guid.NewGuid();
            HausbankType = HausbankType.Bank;
            IsIban = true;
            DtaTeilnehmer = "ISO20022";
            WaehrungsCode = Waehrung.Chf;
            MaxAccountEntries = 20;
        }
    }
}

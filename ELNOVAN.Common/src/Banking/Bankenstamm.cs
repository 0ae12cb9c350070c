/*
 * Holds one bank master record as a business object that can be persisted and serialized, derived
 * from DeleteableBusinessObject. Each property reads its private backing field directly. Each
 * property writes through the inherited Set method, which gets a lambda naming the property and
 * the field by reference. Validation rules live only in DataAnnotations attributes: Range on the
 * numeric codes and StringLength on most texts, with messages from BankingLocalization resources.
 * These attributes do not block an assignment. A value out of range is stored anyway and reported
 * only when validation is run over the object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Bankenstamm
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    public class Bankenstamm : DeleteableBusinessObject
    {
        #region Fields
        /// <summary>
        /// Backing fields for the properties below, written only through Set. Until assigned,
        /// numeric fields hold 0, strings hold null and gueltigAb holds DateTime.MinValue.
        /// </summary>
        private int bankenstammID;
        private int gruppe;
        /// <summary>
        /// The default 0 is below ClearingNummer's minimum of 100. clearingNummerNeu, by contrast,
        /// accepts 0.
        /// </summary>
        private int clearingNummer;
        private int filialeID;
        private int clearingNummerNeu;
        private int sicNr;
        private int hauptsitz;
        private int bcArt;
        private DateTime gueltigAb;
        private int sic;
        private int euroSic;
        private int sprache;
        private string kurzBezeichnung;
        private string institut;
        private string domizil;
        private string adresse;
        private string plz;
        private string ort;
        private string telefon;
        private string fax;
        private string vorwahl;
        private string landCode;
        private string postKonto;
        private string swift;
        #endregion

        #region Constructor
        /// <summary>
        /// Assigns no field, so Gruppe, ClearingNummer, BcArt and Sprache fail their range checks
        /// until they are set.
        /// </summary>
        public Bankenstamm()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// ID unseres Datenbankeintrags.
        /// </summary>
        [Key]
        [DataMember]
        public int BankenstammID
        {
            get { return this.bankenstammID; }
            // Marked [Key], so this value identifies the record. The class never assigns it, so it
            // stays 0 until set from outside.
            set { this.Set(() => this.BankenstammID, ref this.bankenstammID, value); }
        }

        /// <summary>
        /// Gruppe
        /// </summary>
        [DataMember]
        [Range(1, 9, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorGruppe")]
        public int Gruppe
        {
            get { return this.gruppe; }
            // Accepted range is 1 to 9. For example, 0 or 10 is still stored but fails validation
            // with the ErrorGruppe message.
            set { this.Set(() => this.Gruppe, ref this.gruppe, value); }
        }

        /// <summary>
        /// Clearing Nr.
        /// </summary>
        [DataMember]
        [Range(100, 99999, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorClearingNummer")]
        public int ClearingNummer
        {
            get { return this.clearingNummer; }
            // The range 100 to 99999 means a clearing number needs at least three digits: 99 fails
            // and 100 passes.
            set { this.Set(() => this.ClearingNummer, ref this.clearingNummer, value); }
        }

        /// <summary>
        /// Filial Id
        /// </summary>
        [DataMember]
        [Range(0, 9999, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorFilialId")]
        public int FilialeID
        {
            get { return this.filialeID; }
            // The range 0 to 9999 makes 0 a valid branch value, so the default passes.
            set { this.Set(() => this.FilialeID, ref this.filialeID, value); }
        }

        /// <summary>
        /// Clearing Nr. Neu
        /// </summary>
        [DataMember]
        [Range(0, 99999, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorClearingNummerNeu")]
        public int ClearingNummerNeu
        {
            get { return this.clearingNummerNeu; }
            // Unlike ClearingNummer, the lower bound here is 0, so an unset new clearing number
            // passes validation.
            set { this.Set(() => this.ClearingNummerNeu, ref this.clearingNummerNeu, value); }
        }

        /// <summary>
        /// SIC_NR
        /// </summary>
        [DataMember]
        [Range(0, 999999, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorSicNr")]
        public int SicNr
        {
            get { return this.sicNr; }
            // Allows up to six digits (0 to 999999), one more than the clearing numbers.
            set { this.Set(() => this.SicNr, ref this.sicNr, value); }
        }

        /// <summary>
        /// Hauptsitz
        /// </summary>
        [DataMember]
        [Range(0, 99999, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorHauptsitz")]
        public int Hauptsitz
        {
            get { return this.hauptsitz; }
            // Same range as ClearingNummerNeu, 0 to 99999, so 0 is accepted.
            set { this.Set(() => this.Hauptsitz, ref this.hauptsitz, value); }
        }

        /// <summary>
        /// BC_ART
        /// </summary>
        [DataMember]
        [Range(1, 3, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorBcArt")]
        public int BcArt
        {
            get { return this.bcArt; }
            // Only 1, 2 or 3 pass validation, so the default 0 does not.
            set { this.Set(() => this.BcArt, ref this.bcArt, value); }
        }

        /// <summary>
        /// GueltigAb
        /// </summary>
        [DataMember]
        public DateTime GueltigAb
        {
            get { return this.gueltigAb; }
            // Has no validation attribute, so the default DateTime.MinValue passes unchanged.
            set { this.Set(() => this.GueltigAb, ref this.gueltigAb, value); }
        }

        /// <summary>
        /// SIC
        /// </summary>
        [DataMember]
        [Range(0, 3, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorSic")]
        public int Sic
        {
            get { return this.sic; }
            // Sic and EuroSic share the range 0 to 3. Unlike BcArt and Sprache, their default 0 is
            // valid.
            set { this.Set(() => this.Sic, ref this.sic, value); }
        }

        /// <summary>
        /// EURO_SIC
        /// </summary>
        [DataMember]
        [Range(0, 3, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorEuroSic")]
        public int EuroSic
        {
            get { return this.euroSic; }
            set { this.Set(() => this.EuroSic, ref this.euroSic, value); }
        }

        /// <summary>
        /// Sprache
        /// </summary>
        [DataMember]
        [Range(1, 3, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorSprache")]
        public int Sprache
        {
            get { return this.sprache; }
            // Range 1 to 3, so the default 0 fails.
            set { this.Set(() => this.Sprache, ref this.sprache, value); }
        }

        /// <summary>
        /// KurzBezeichnung
        /// </summary>
        [DataMember]
        [StringLength(15, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength15")]
        public string KurzBezeichnung
        {
            get { return this.kurzBezeichnung; }
            // StringLength limits only the text length. A null value passes, because
            // StringLengthAttribute treats null as valid.
            set { this.Set(() => this.KurzBezeichnung, ref this.kurzBezeichnung, value); }
        }

        /// <summary>
        /// Institut
        /// </summary>
        [DataMember]
        [StringLength(60, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength60")]
        public string Institut
        {
            get { return this.institut; }
            // Allows 60 characters, more than the 35 used for Domizil, Adresse and Ort.
            set { this.Set(() => this.Institut, ref this.institut, value); }
        }

        /// <summary>
        /// Domizil
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string Domizil
        {
            get { return this.domizil; }
            set { this.Set(() => this.Domizil, ref this.domizil, value); }
        }

        /// <summary>
        /// Adresse
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string Adresse 
        {
            get { return this.adresse; } 
            set { this.Set(() => this.Adresse, ref this.adresse, value); }
        }

        /// <summary>
        /// Postleitzahl
        /// </summary>
        [DataMember]
        public string PLZ
        {
            get { return this.plz; }
            // The only string property here without a StringLength attribute, so text of any
            // length passes validation.
            set { this.Set(() => this.PLZ, ref this.plz, value); }
        }

        /// <summary>
        /// Ort
        /// </summary>
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength35")]
        public string Ort
        {
            get { return this.ort; }
            set { this.Set(() => this.Ort, ref this.ort, value); }
        }

        /// <summary>
        /// Telefon
        /// </summary>
        [DataMember]
        [StringLength(18, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength18")]
        public string Telefon
        {
            get { return this.telefon; }
            // Telefon and Fax share the 18-character limit, while Vorwahl below allows 5.
            set { this.Set(() => this.Telefon, ref this.telefon, value); }
        }

        /// <summary>
        /// Fax
        /// </summary>
        [DataMember]
        [StringLength(18, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength18")]
        public string Fax
        {
            get { return this.fax; }
            set { this.Set(() => this.Fax, ref this.fax, value); }
        }

        /// <summary>
        /// Vorwahl
        /// </summary>
        [DataMember]
        [StringLength(5, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength5")]
        public string Vorwahl
        {
            get { return this.vorwahl; }
            set { this.Set(() => this.Vorwahl, ref this.vorwahl, value); }
        }

        /// <summary>
        /// LandCode
        /// </summary>
        [DataMember]
        [StringLength(2, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength2")]
        public string LandCode
        {
            get { return this.landCode; }
            // At most 2 characters, the shortest text limit in this class.
            set { this.Set(() => this.LandCode, ref this.landCode, value); }
        }

        /// <summary>
        /// PostKonto
        /// </summary>
        [DataMember]
        [StringLength(12, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength12")]
        public string PostKonto
        {
            get { return this.postKonto; }
            set { this.Set(() => this.PostKonto, ref this.postKonto, value); }
        }

        /// <summary>
        /// Swift
        /// </summary>
        [DataMember]
        [StringLength(14, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength14")]
        public string Swift
        {
            get { return this.swift; }
            // At most 14 characters. A longer value is kept but reported as ErrorMaxLength14 when
            // validated.
            set { this.Set(() => this.Swift, ref this.swift, value); }
        }
        #endregion
    }
}

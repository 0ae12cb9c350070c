/*
 * Holds one Lieferung record of a Mandant for a business year: a description, a Vermittlungskonto,
 * two pairs of account and cost-account numbers, and an optional amount. The constructor gives
 * each instance its own Guid key, and setters go through the inherited Set helper. Every property
 * except the Mandant navigation object is a data-contract member, so a serialized record reaches
 * its Mandant only through MandantID. Validation attributes limit the account fields to 10
 * characters and the description to 60.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Lieferung : DeleteableBusinessObject
    {
        public Lieferung() : base()
        {
            // Set at construction so the key exists before saving. Deserialization through
            // DataContractSerializer bypasses this constructor and keeps the stored key.
            this.LieferungID = Guid.NewGuid();
        }

        #region primaryKey

        private Guid lieferungID;
        [Key]
        [DataMember()]
        public Guid LieferungID
        {
            get { return this.lieferungID; }
            set { this.Set(() => this.LieferungID, ref this.lieferungID, value); }
        }

        #endregion

        #region foreignKeys

        private Guid mandantID;
        /// <summary>
        /// Binds MandantID to the Mandant navigation property below by name, so the string must
        /// follow any rename of that property.
        /// </summary>
        [ForeignKey("Mandant")]
        [DataMember()]
        public Guid MandantID
        {
            get { return this.mandantID; }
            set { this.Set(() => this.MandantID, ref this.mandantID, value); }
        }

        #endregion

        private int geschaeftsJahr;
        [DataMember()]
        public int GeschaeftsJahr
        {
            get { return this.geschaeftsJahr; }
            set { this.Set(() => this.GeschaeftsJahr, ref this.geschaeftsJahr, value); }
        }

        private string bezeichnung;
        /// <summary>
        /// Longer descriptions fail validation with the text stored under ErrorMaxLength60, and
        /// null passes.
        /// </summary>
        [StringLength(60, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength60")]
        [DataMember()]
        public string Bezeichnung
        {
            get { return this.bezeichnung; }
            set { this.Set(() => this.Bezeichnung, ref this.bezeichnung, value); }
        }

        private string vermittlungsKonto;
        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public string VermittlungsKonto
        {
            get { return this.vermittlungsKonto; }
            set { this.Set(() => this.VermittlungsKonto, ref this.vermittlungsKonto, value); }
        }

        private string zuLastenKonto;
        /// <summary>
        /// The field is named zuLastenKonto, but serialization and mapping use the property name
        /// Konto1. Renaming the property therefore changes the stored name, while renaming the
        /// field does not. The same pairing applies to Kostenkonto1 and zuLastenKostenkonto.
        /// </summary>
        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public string Konto1
        {
            get { return this.zuLastenKonto; }
            set { this.Set(() => this.Konto1, ref this.zuLastenKonto, value); }
        }

        private string zuLastenKostenkonto;
        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public string Kostenkonto1
        {
            get { return this.zuLastenKostenkonto; }
            set { this.Set(() => this.Kostenkonto1, ref this.zuLastenKostenkonto, value); }
        }

        private string zuGunstenKonto;
        /// <summary>
        /// Konto2 and Kostenkonto2 are backed by the zuGunsten fields. As with Konto1, the contract
        /// member names come from the properties.
        /// </summary>
        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public string Konto2
        {
            get { return this.zuGunstenKonto; }
            set { this.Set(() => this.Konto2, ref this.zuGunstenKonto, value); }
        }

        private string zuGunstenKostenkonto;
        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public string Kostenkonto2
        {
            get { return this.zuGunstenKostenkonto; }
            set { this.Set(() => this.Kostenkonto2, ref this.zuGunstenKostenkonto, value); }
        }

        private decimal? betrag;
        /// <summary>
        /// No range attribute, so validation accepts null, zero and negative amounts.
        /// </summary>
        [DataMember()]
        public decimal? Betrag
        {
            get { return this.betrag; }
            set { this.Set(() => this.Betrag, ref this.betrag, value); }
        }

        private Mandant mandant;
        /// <summary>
        /// Left out of the data contract, and virtual, so an Entity Framework proxy can load it
        /// lazily.
        /// </summary>
        public virtual Mandant Mandant
        {
            get { return this.mandant; }
            set { this.Set(() => this.Mandant, ref this.mandant, value); }
        }
    }
}

/*
 * Holds the fields of one parsed DTA payment transaction as a data contract. The members cover
 * processing and creation dates, the clearing numbers of ordering party and beneficiary, accounts,
 * the currency code with a decimal amount, the charges rule and the payment reason. The multi-line
 * party, institution and reason blocks are stored as untyped ArrayLists.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections;
using ELNOVAN.Common.Banking.Common;

namespace ELNOVAN.Common.Banking.DTA
{
	/// <summary>
	/// Contains all data of a parsed DTA Transaction
	/// </summary>
    [DataContract]
	public class DTATransactionResult: IDTATransaction
    {
        [DataMember]
        public Guid ZahlungID { get; set; }

        [DataMember]
        public Transaktionsarten TransactionType { get; set; }

        /// <summary>
        /// Nullable, so a missing processing day stays null instead of becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? GewünschterVerarbeitungstag { get; set; }

        [DataMember]
        public string BankclearingNrDesBegünstigten { get; set; }

        [DataMember]
        public DateTime? Erstellungsdatum { get; set; }

        [DataMember]
        public string BankclearingNrDesAuftraggebers { get; set; }

        [DataMember]
        public string AbsenderIdentifikation { get; set; }

        [DataMember]
        public int Sequenznummer { get; set; }

        /// <summary>
        /// Raw numeric transaction type kept beside the enum-typed TransactionType; nothing in this
        /// class keeps the two in step.
        /// </summary>
        [DataMember]
        public int Transaktionsart { get; set; }

        [DataMember]
        public int Zahlungsart { get; set; }

        [DataMember]
        public string ZuBelastendesKonto { get; set; }

        [DataMember]
        public string VergütungsWährungscode { get; set; }

        /// <summary>
        /// Decimal keeps the amount exact; the currency is carried separately in
        /// VergütungsWährungscode.
        /// </summary>
        [DataMember]
        public decimal VergütungsBetrag { get; set; }

        [DataMember]
        public ArrayList Auftraggeber { get; set; }

        [DataMember]
        public string IdentifikationBankadresse { get; set; }

        [DataMember]
        public ArrayList InstitutDesBegünstigten { get; set; }

        [DataMember]
        public string BegünstigterKonto { get; set; }

        [DataMember]
        public ArrayList Begünstigter { get; set; }

        [DataMember]
        public ArrayList Zahlungsgrund { get; set; }

        [DataMember]
        public string IBANdesBegünstigten { get; set; }

        [DataMember]
        public string IdentifikationVerwendungszweck { get; set; }

        [DataMember]
        public int Spesenregelung { get; set; }

        #region IDTATransaction Members

        /// <summary>
        /// Empty body, so calling Serialize through IDTATransaction writes nothing to the writer.
        /// </summary>
        public void Serialize(TextWriter writer)
        {
        }

        #endregion
    }
}

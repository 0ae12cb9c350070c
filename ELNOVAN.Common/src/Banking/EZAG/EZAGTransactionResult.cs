/*
 * Carries one parsed EZAG payment transaction as a data contract. The members cover the due date,
 * debit and fee account numbers, order and sequence numbers, the currencies, the amount, the
 * recipient's country, clearing number, customer number, reference and bank account, and a tax
 * code. The recipient, final beneficiary and message blocks are untyped ArrayLists.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections;
using ELNOVAN.Common.Banking.Common;

namespace ELNOVAN.Common.Banking.EZAG
{
    /// <summary>
    /// Contains all data of a parsed EZAG Transaction
    /// </summary>
    [DataContract]
    public class EZAGTransactionResult : IEZAGTransaction
    {
        [DataMember]
        public Guid ZahlungID { get; set; }

        /// <summary>
        /// Type of source statement to be imported
        /// </summary>
        [DataMember]
        public ELNOVAN.Common.Banking.EZAG.Transaktionsarten TransactionType { get; set; }

        /// <summary>
        /// Nullable, so a missing due date stays null instead of defaulting to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? Fälligkeitsdatum { get; set; }

        [DataMember]
        public int Lastkontonummer { get; set; }
        [DataMember]
        public int Gebührenkontonummer { get; set; }
        [DataMember]
        public int Auftragsnummer { get; set; }
        [DataMember]
        public int Transaktionsart { get; set; }
        [DataMember]
        public int Transaktionslaufnummer { get; set; }
        [DataMember]
        public string Aufgabewährung { get; set; }
        /// <summary>
        /// Typed as int, so only whole numbers fit here, unlike the decimal amount of the DTA
        /// result.
        /// </summary>
        [DataMember]
        public int Aufgabebetrag { get; set; }
        [DataMember]
        public string Vergütungswährung { get; set; }
        [DataMember]
        public string Land { get; set; }
        [DataMember]
        public string ClearingNr { get; set; }
        [DataMember]
        public int KundenNr { get; set; }
        [DataMember]
        public string Referenznummer { get; set; }
        [DataMember]
        public string Bankkonto { get; set; }
        [DataMember]
        public ArrayList Empfänger { get; set; }
        [DataMember]
        public ArrayList Endbegünstigter { get; set; }
        [DataMember]
        public ArrayList Mitteilung { get; set; }
        [DataMember]
        public string Taxcode { get; set; }

        #region IEZAGTransaction Members

        /// <summary>
        /// Empty body, so serializing through IEZAGTransaction writes nothing to the writer.
        /// </summary>
        public void Serialize(TextWriter writer)
        {
        }

        #endregion
    }

}

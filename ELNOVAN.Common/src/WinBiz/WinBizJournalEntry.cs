/*
 * Data contract for one booking: ids, type, date, text, debit and credit account strings, the
 * amount, and VAT fields held as decimal codes. A booking may carry an optional cost journal and a
 * list of cash flow accounts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizJournalEntry
    {
        [DataMember]
        public decimal JournalId { get; set; }

        [DataMember]
        public decimal EcrNumero { get; set; }

        [DataMember]
        public string BookingType { get; set; }

        /// <summary>
        /// This field is not nullable, so an entry whose date was never set carries
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime BookingDate { get; set; }

        [DataMember]
        public string BookingText { get; set; }

        [DataMember]
        public string DebitAccount { get; set; }

        [DataMember]
        public string CreditAccount { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal VatType { get; set; }

        [DataMember]
        public decimal VatAmount { get; set; }

        [DataMember]
        public decimal VatMethod { get; set; }

        [DataMember]
        public WinBizCostJournal CostJournal { get; set; }

        [DataMember]
        public List<WinBizCashflowAccount> CashflowAccounts { get; set; }
    }
}

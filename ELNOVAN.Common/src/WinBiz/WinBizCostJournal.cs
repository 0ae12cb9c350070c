/*
 * Data contract for the cost entry attached to a WinBizJournalEntry: an index, a cost unit account
 * number, and separate debit and credit amounts.
 */
using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizCostJournal
    {
        [DataMember]
        public decimal Index { get; set; }

        [DataMember]
        public string CostUnitAccountNr { get; set; }

        [DataMember]
        public decimal AmountDebit { get; set; }

        [DataMember]
        public decimal AmountCredit { get; set; }
    }
}

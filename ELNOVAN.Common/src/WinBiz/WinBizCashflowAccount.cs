/*
 * Data contract linking a WinBizCashflow to two account strings. WinBizJournalEntry holds a list
 * of these.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizCashflowAccount
    {
        [DataMember]
        public WinBizCashflow Cashflow { get; set; }

        [DataMember]
        public string AccountFrom { get; set; }

        [DataMember]
        public string AccountTo { get; set; }
    }
}

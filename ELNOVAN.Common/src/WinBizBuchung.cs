using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common
{
    /// <summary>
    /// A booking row as exported to WinBiz: account, contra account, cost unit and the debit or
    /// credit amount.
    /// </summary>
    [Serializable]
    [DataContract]
    public class WinBizBuchung
    {
        [DataMember]
        public string Konto { get; set; }

        [DataMember]
        public string Gegenkonto { get; set; }

        [DataMember]
        public string Kostenträger { get; set; }

        [DataMember]
        public decimal? Soll { get; set; }

        [DataMember]
        public decimal? Haben { get; set; }
    }
}

/*
 * Data contract for one extraordinary amortization of an asset: an AssetIndex, a date and a
 * decimal amount.
 */
using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizExtraordinaryAmortization
    {
        [DataMember]
        public decimal AssetIndex { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public decimal Amount { get; set; }
    }
}

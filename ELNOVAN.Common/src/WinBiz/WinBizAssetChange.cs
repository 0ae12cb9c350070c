/*
 * Data contract pairing an asset index with a change type, both carried as decimal.
 */
using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizAssetChange
    {
        [DataMember]
        public decimal AssetIndex { get; set; }

        [DataMember]
        public decimal Type { get; set; }
    }
}

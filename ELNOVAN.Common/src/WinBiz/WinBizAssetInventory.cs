/*
 * Data contract for one fixed asset: account number, code, buying year, and amortization,
 * investment and end-value amounts, with every number held as decimal. ExtraordinaryAmortizations
 * and AssetChanges hold child records. They are not created here, so they stay null until assigned
 * or deserialized.
 */
using System;
using System.Collections.Generic;

namespace ELNOVAN.Common.WinBiz
{
    using System.Runtime.Serialization;

    [DataContract]
    public class WinBizAssetInventory
    {
        [DataMember]
        public decimal Index { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public decimal AmortizationBeforeCurrentYear { get; set; }

        [DataMember]
        public decimal AmortizationCurrentYear { get; set; }

        [DataMember]
        public decimal ExtraordinaryAmortizationAmount { get; set; }

        [DataMember]
        public decimal Investments { get; set; }

        [DataMember]
        public decimal EndValue { get; set; }

        [DataMember]
        public decimal BuyingYear { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public List<WinBizExtraordinaryAmortization> ExtraordinaryAmortizations { get; set; }

        [DataMember]
        public List<WinBizAssetChange> AssetChanges { get; set; }
    }
}

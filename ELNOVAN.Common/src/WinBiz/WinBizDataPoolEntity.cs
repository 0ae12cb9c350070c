/*
 * Data contract that bundles operational data with lists of journal entries, nominal accounts,
 * cost units and asset inventories for transfer.
 */
namespace ELNOVAN.Common.WinBiz
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class WinBizDataPoolEntity
    {
        /// <summary>
        /// This member has no DataMember, so it is excluded from serialization and is null after
        /// deserialization.
        /// </summary>
        public int? MandantNumber { get; set; }

        [DataMember]
        public WinBizOperationalData OperationalData { get; set; }

        [DataMember]
        public List<WinBizJournalEntry> JournalEntries { get; set; }

        [DataMember]
        public List<WinBizNominalAccount> NominalAccounts { get; set; }

        [DataMember]
        public List<WinBizCostUnit> CostUnits { get; set; }

        [DataMember]
        public List<WinBizAssetInventory> AssetInventories { get; set; }
    }
}

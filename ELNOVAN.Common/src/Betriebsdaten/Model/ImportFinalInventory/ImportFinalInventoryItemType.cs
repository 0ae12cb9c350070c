namespace ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory
{
    /// <summary>
    /// Type of an item which can be imported
    /// </summary>
    public enum ImportFinalInventoryItemType
    {
        /// <summary>
        /// None is the default value.
        /// </summary>
        None,
        StockInventory,
        AnimalInventory,
        Demands,
        GeneralInformation,
        Parcels,
        LandUse,
        Divisors,
        Delivery
    }
}

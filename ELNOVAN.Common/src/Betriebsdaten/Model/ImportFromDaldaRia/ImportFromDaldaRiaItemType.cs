namespace ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia
{
    /// <summary>
    /// Type of an item which can be imported
    /// </summary>
    public enum ImportFromDaldaRiaItemType
    {
        /// <summary>
        /// A subset of the items of the final inventory import.
        /// </summary>
        None,
        AnimalInventory,
        GeneralInformation,
        Parcels,
        LandUse,
        Divisors
    }
}

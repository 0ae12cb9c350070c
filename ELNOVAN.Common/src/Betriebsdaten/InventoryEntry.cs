namespace ELNOVAN.Common.Betriebsdaten
{
    /// <summary>
    /// Kind of the inventory
    /// </summary>
    public enum InventoryKind
    {
        /// <summary>
        /// Unknown is 0, so InitialInventory is 1 and FinalInventory is 2, as the member comments
        /// state.
        /// </summary>
        Unknown,
        /// <summary>
        /// Initial inventory (1)
        /// </summary>
        InitialInventory,
        /// <summary>
        /// Final inventory (2)
        /// </summary>
        FinalInventory,

        // Names used by the DAL
        Opening = InitialInventory,
        Final = FinalInventory
    }

    /// <summary>
    /// Class of inventory
    /// </summary>
    public enum InventoryClass
    {
        /// <summary>
        /// Unknown is 0, so the classes are numbered 1 to 3 as their comments state.
        /// </summary>
        Unknown,
        /// <summary>
        /// Account balance (journal) (1)
        /// </summary>
        Finances,
        /// <summary>
        /// Stock (2)
        /// </summary>
        Stocks,
        /// <summary>
        /// Animals (3)
        /// </summary>
        Animals,

        /// <summary>
        /// Assets (4), liabilities (5) and plants (6)
        /// </summary>
        Active = 4,
        Passive = 5,
        Plant = 6,

        // Name used by the farm data screens
        Capital = Finances
    }
}

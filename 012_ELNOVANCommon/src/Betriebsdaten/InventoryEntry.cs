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
        FinalInventory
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
        Animals
    }
}

namespace ELNOVAN.UI.Betriebsdaten.Model
{
    /// <summary>
    /// Type of the inventory overview
    /// </summary>
    public enum InventoryType
    {
        /// <summary>
        /// Describes which kind of inventory overview is shown.
        /// </summary>
        None,
        NoEntries,
        WithEntries,

        // Names used by the side menu
        NoInventItems = NoEntries,
        HasInventItems = WithEntries
    }
}

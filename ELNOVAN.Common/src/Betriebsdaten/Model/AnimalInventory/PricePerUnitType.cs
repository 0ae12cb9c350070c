namespace ELNOVAN.Common.Betriebsdaten.Model.AnimalInventory
{
    /// <summary>
    /// Type of the price value of an animal inventory entry
    /// </summary>
    public enum PricePerUnitType
    {
        /// <summary>
        /// No type (checked in the UI or on DSS)
        /// </summary>
        None,
        /// <summary>
        /// Price per kilogram
        /// </summary>
        Kilogram,
        /// <summary>
        /// Price per piece
        /// </summary>
        Piece,

        // Names used by the animal inventory
        Alter = Piece,
        GewichtKg = Kilogram
    }
}

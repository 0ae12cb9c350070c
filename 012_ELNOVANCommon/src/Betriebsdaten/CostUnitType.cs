namespace ELNOVAN.Common.Betriebsdaten
{
    /// <summary>
    /// Type of a cost unit
    /// </summary>
    public enum CostUnitType
    {
        /// <summary>
        /// GlobalDivisor is the default value.
        /// </summary>
        GlobalDivisor,
        Customers,
        Suppliers,
        NominalAccounts,
        CostCenters,
        CostUnits,
        Facilities
    }
}

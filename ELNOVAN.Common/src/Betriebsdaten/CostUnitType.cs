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
        Facilities,

        // Names used by the DAL: general information divisors are stored as 0, DaldaRia divisors as 5
        Allgemein = GlobalDivisor,
        DaldaRia = CostUnits
    }
}

namespace ELNOVAN.Common.Betriebsdaten.Model.InventoryReport
{
    /// <summary>
    /// Sections which will be printed in a inventory report
    /// </summary>
    public enum PrintInventorySection
    {
        /// <summary>
        /// Members are numbered by position, so inserting a new one shifts the values of all later
        /// ones.
        /// </summary>
        FinancialAccounts,
        Demands,
        Stocks,
        Animals,
        InternalDeliveries,
    }

    /// <summary>
    /// Type of a inventory report type
    /// </summary>
    public enum PrintInventoryReportType
    {
        /// <summary>
        /// Members are numbered by position.
        /// </summary>
        InventoryList,
        CollectionList,
        CompanyData,

        // Names used by the farm data reports
        ListOfInventory = InventoryList,
        ShowBetriebsdatenOverview = CompanyData
    }
}

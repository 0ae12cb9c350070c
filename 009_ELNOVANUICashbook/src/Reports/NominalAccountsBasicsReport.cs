namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// The nominal-account master-data report for a client that shows neither cost units nor VAT codes: in its plainest
    /// form the full report with both columns.
    /// </summary>
    public class NominalAccountsBasicsReport : NominalAccountsBasicsReportCostsVats
    {
    }
}

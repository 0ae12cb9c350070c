namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// The nominal-account master-data report for a client that shows cost units but no VAT codes: in its plainest
    /// form the full report with both columns.
    /// </summary>
    public class NominalAccountsBasicsReportCosts : NominalAccountsBasicsReportCostsVats
    {
    }
}

namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// The nominal-account master-data report for a client that shows VAT codes but no cost units: in its plainest
    /// form the full report with both columns.
    /// </summary>
    public class NominalAccountsBasicsReportVats : NominalAccountsBasicsReportCostsVats
    {
    }
}

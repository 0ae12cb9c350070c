namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// The nominal-account master-data report for a client that shows VAT codes but no cost units: the full report with
    /// the cost-unit column hidden.
    /// </summary>
    public class NominalAccountsBasicsReportVats : NominalAccountsBasicsReportCostsVats
    {
        public NominalAccountsBasicsReportVats()
        {
            this.lblKostenkonto.Style.Visible = false;
            this.txtKostenkonto.Style.Visible = false;
        }
    }
}

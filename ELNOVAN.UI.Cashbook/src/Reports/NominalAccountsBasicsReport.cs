namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// The nominal-account master-data report for a client that shows neither cost units nor VAT codes: the full report
    /// with both columns hidden.
    /// </summary>
    public class NominalAccountsBasicsReport : NominalAccountsBasicsReportCostsVats
    {
        public NominalAccountsBasicsReport()
        {
            this.lblKostenkonto.Style.Visible = false;
            this.txtKostenkonto.Style.Visible = false;
            this.lblSteuercode.Style.Visible = false;
            this.txtSteuercode.Style.Visible = false;
        }
    }
}

namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// The nominal-account master-data report for a client that shows cost units but no VAT codes: the full report with
    /// the VAT-code column hidden.
    /// </summary>
    public class NominalAccountsBasicsReportCosts : NominalAccountsBasicsReportCostsVats
    {
        public NominalAccountsBasicsReportCosts()
        {
            this.lblSteuercode.Style.Visible = false;
            this.txtSteuercode.Style.Visible = false;
        }
    }
}

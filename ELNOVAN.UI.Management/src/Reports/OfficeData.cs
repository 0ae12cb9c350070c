namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// An office offered in the office filter of the apps usage report.
    /// </summary>
    public class OfficeData
    {
        public int OfficeNumber { get; set; }

        public string OfficeDescription { get; set; }
    }
}

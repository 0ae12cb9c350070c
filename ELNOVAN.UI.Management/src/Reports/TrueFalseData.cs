namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// A value of a yes/no report filter with its text.
    /// </summary>
    public class TrueFalseData
    {
        public bool Aktiv { get; set; }

        public string TrueFalse { get; set; }
    }
}

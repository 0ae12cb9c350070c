/*
 * Holds an account name with a nullable summed amount and an entry count, with no logic.
 */
namespace ELNOVAN.UI.Management.Reports
{
    public class ExportBuchungRunAccountEntriesSummarizedData
    {
        public string AccountName { get; set; }

        public decimal? Sum { get; set; }

        public int AccountEntriesCount { get; set; }
    }
}

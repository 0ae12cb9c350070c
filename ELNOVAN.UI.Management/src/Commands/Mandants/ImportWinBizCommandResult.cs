/*
 * Holds the outcome of an ImportWinBizDatabaseCommand run; HandleError reads Success and Message
 * to choose which error alert to show.
 */
namespace ELNOVAN.UI.Management.Commands.Mandants
{
    using System.Collections.Generic;
    using ELNOVAN.Common.Management;

    public class ImportWinBizCommandResult
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public long AccountCount { get; set; }

        public List<Mandant> MandantList { get; set; }

        public Mandant Mandant { get; set; }
    }
}

/*
 * Immutable record of one MT940 block that failed to parse. It keeps the block text, the exception
 * message and the line being read when the failure happened.
 */
namespace ELNOVAN.Common.Banking.Mt940
{
    public class Mt940FailedEntry
    {
        #region Constructors

        public Mt940FailedEntry(string failedEntry, string exception, string line)
        {
            FailedEntry = failedEntry;
            Exception = exception;
            Line = line;
        }
        #endregion
        #region Properties

        public string FailedEntry { get; }

        public string Exception { get; }

        /// <summary>
        /// May be null when no line was being read at the time of the failure.
        /// </summary>
        public string Line { get; }

        #endregion
    }
}

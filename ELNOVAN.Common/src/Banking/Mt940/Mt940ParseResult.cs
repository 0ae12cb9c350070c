/*
 * Pairs the statement stacks that parsed successfully with the blocks that failed, so one bad
 * block does not discard the rest.
 */
using System.Collections.Generic;

namespace ELNOVAN.Common.Banking.Mt940
{
    public class Mt940ParseResult
    {
        #region Constructors

        public Mt940ParseResult(List<Mt940TransactionStack> transactionStacks, List<Mt940FailedEntry> failedEntries)
        {
            TransactionStacks = transactionStacks;
            FailedEntries = failedEntries;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Keeps the list instances passed to the constructor; no copy is made, so later changes to
        /// those lists show here.
        /// </summary>
        public List<Mt940TransactionStack> TransactionStacks { get; }
        public List<Mt940FailedEntry> FailedEntries { get; }

        #endregion Properties
    }
}

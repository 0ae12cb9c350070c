/*
 * Lists the outcomes for showing a transfer journal log.
 */
using System.Linq.Expressions;
using System.Windows;
using ELNOVAN.CP.Banking;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Banking.Model;
using Microsoft.Practices.Unity;

using log4net;

namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    #region Usings

    using ELNOVAN.UI.Common.Cache;

    #endregion

    /// <summary>
    /// None, success with or without a log, or failure.
    /// </summary>
    public enum TransferJournalLogViewType{
         None,
         SuccessfulWithLog,
         SuccessfulWithoutLog,
         Unsuccessful
    }

}

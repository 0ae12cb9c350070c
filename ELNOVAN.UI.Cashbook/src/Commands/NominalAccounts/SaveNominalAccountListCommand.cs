using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook;
using ELNOVAN.UI.Cashbook.ViewModels.NominalAccounts;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Cashbook.Commands.NominalAccounts
{
    /// <summary>
    /// Command for saving nominal accounts.
    /// </summary>
    public class SaveNominalAccountListCommand : BaseAsyncCommand
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly NominalAccountsListViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveNominalAccountListCommand"/> class.
        /// </summary>
        /// <param name="viewModel">The parent listview nominal accounts view model.</param>
        public SaveNominalAccountListCommand(NominalAccountsListViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Determines whether this command can be executed with the given parameter.
        /// </summary>
        /// <param name="parameter">An object as parameter.</param>
        /// <returns>
        /// TRUE if the view model is not null, the ListView has any modified entries, it is not busy and no entry has errors; otherwise, FALSE.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // Save is blocked while any account has validation errors, so an invalid row is never
            // partly saved with the others.
            if (viewModel != null 
                && viewModel.AllNominalAccounts.Any(n => n.HasChanges)
                && !viewModel.IsBusy
                && !viewModel.AllNominalAccounts.Any(n => n.HasErrors))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Executes this command with the given parameter.
        /// <para>Saves all modified nominal accounts, refreshes the entries of the
        /// ListView and the finance accounts and resets the cached list of all active nominal accounts.</para>
        /// </summary>
        /// <param name="parameter">An object as parameter.</param>
        public override async Task ExecuteAsync(object parameter)
        {
            ELNOVAN.CP.Cashbook.Cashbook cashbook;

            try
            {
                log.Info("SaveNominalAccountListCommand: ExecuteAsync => started.");
                // IsBusy makes CanExecute return false, guarding against a second save starting
                // while this one runs.
                viewModel.IsBusy = true;

                cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
                log.Debug("SaveNominalAccountListCommand: ExecuteAsync => Start saving all nominal accounts.");
                // Only changed accounts are sent. The save runs on a worker thread so the UI stays
                // responsive; the list is materialized first, and the worker still reads the view
                // model's collection while doing so.
                bool resultSave = await Task.Run(() => cashbook.SaveNominalAccounts(viewModel.AllNominalAccounts.Where(n => n.HasChanges).ToList()));
                log.Debug($"SaveNominalAccountListCommand: ExecuteAsync => Finished saving all nominal accounts. Result: {resultSave}");

                if (resultSave)
                {
                    log.Debug("SaveNominalAccountListCommand: ExecuteAsync => Start to load nominal accounts again.");
                    // Reloading replaces the edited entries, which clears their change flags
                    // before the finance accounts are refreshed from the saved data.
                    await viewModel.LoadAllNominalAccounts();
                    log.Debug($"SaveNominalAccountListCommand: ExecuteAsync => Finished loading nominal accounts again. Count: {viewModel.AllNominalAccounts.Count}");
                    // Clearing the cache forces the active nominal accounts to be read again on
                    // next use, so the change shows up in lookups elsewhere.
                    AccountsCache.AllActiveNominalAccounts = null; 
                    log.Debug("SaveNominalAccountListCommand: ExecuteAsync => Starting to load finance accounts.");
                    await new LoadFinanceAccountsCommand(viewModel.ParentViewModel).ExecuteAsync(true);
                    log.Debug("SaveNominalAccountListCommand: ExecuteAsync => Finished loading finance accounts.");
                    log.Info("SaveNominalAccountListCommand: ExecuteAsync => Successfully finished.");
                }
                else
                {
                    // On success IsBusy is not reset here; only the failure and exception paths
                    // clear it.
                    viewModel.IsBusy = false;
                    log.Warn("SaveNominalAccountListCommand: ExecuteAsync => Finished with errors.");
                }
            }
            catch (Exception e)
            {
                viewModel.IsBusy = false;
                // Exceptions are logged and swallowed; the user gets no message and the unsaved
                // changes remain in the list.
                log.Warn($"SaveNominalAccountListCommand: ExecuteAsync => Finished with an exception. Message: {e.Message}, StackTrace: {e.StackTrace}.");
            }
        }
    }
}

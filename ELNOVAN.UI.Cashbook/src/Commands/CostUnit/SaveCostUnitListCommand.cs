using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.ViewModels.CostUnit;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using log4net;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace ELNOVAN.UI.Cashbook.Commands.CostUnit
{
    /// <summary>
    /// Command for saving modified costunits.
    /// </summary>
    public class SaveCostUnitListCommand : BaseBackgroundWorkerCommand
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly CostUnitListViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveCostUnitListCommand"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public SaveCostUnitListCommand(CostUnitListViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Determines whether this command can be executed with the given parameter.
        /// </summary>
        /// <param name="parameter">An object as parameter.</param>
        /// <returns>
        /// TRUE if the view model is not null, the ListView has any modified entries and it is not busy; otherwise, FALSE.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            if (viewModel != null
                && viewModel.AllCostUnits.Any(c => c.HasChanges)
                && !viewModel.IsBusy)
            {
                return true;
            }

            return false;
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);

            // IsBusy is set before the worker starts so CanExecute blocks a second save.
            viewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            var cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
            // The boolean save result is handed to the completion handler through the event
            // result.
            eventArgs.Result = cashbook.SaveCostUnits(viewModel.AllCostUnits.Where(n => n.HasChanges).ToList());
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                log.Warn($"SaveCostUnitListCommand: Saving the cost units failed. Message: {e.Error.Message}, StackTrace: {e.Error.StackTrace}.");
                viewModel.IsBusy = false;
                return;
            }

            if (e.Result is bool)
            {
                bool resultSave = (bool)e.Result;
                if (resultSave)
                {
                    // On success IsBusy is left as it is; only the failure path clears it. The
                    // reload refreshes the list with the saved state.
                    viewModel.LoadAllCostUnits();
                    // Clearing the cache forces the active cost units to be read again on next
                    // use.
                    AccountsCache.AllActiveCostUnits = null;
                }
                else
                {
                    viewModel.IsBusy = false;
                }
            }
        }
    }
}

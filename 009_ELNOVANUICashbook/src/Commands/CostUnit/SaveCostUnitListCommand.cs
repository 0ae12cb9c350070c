using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.ViewModels.CostUnit;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System.ComponentModel;
using System.Linq;

namespace ELNOVAN.UI.Cashbook.Commands.CostUnit
{
    /// <summary>
    /// Command for saving modified costunits.
    /// </summary>
    public class SaveCostUnitListCommand : BaseBackgroundWorkerCommand
    {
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
            // If the worker threw, reading Result throws the error again instead of returning a
            // non-bool value. A non-bool result leaves IsBusy set.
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

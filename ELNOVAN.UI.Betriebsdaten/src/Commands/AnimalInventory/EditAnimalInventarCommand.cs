using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.ViewModels.AnimalInventory;

namespace ELNOVAN.UI.Betriebsdaten.Commands.AnimalInventory
{
    /// <summary>
    /// Saves the selected animal inventory entry, reloads it from the database and opens it in the
    /// edit view.
    /// </summary>
    public class EditAnimalInventarCommand : BaseAsyncCommand
    {
        #region Fields

        private AnimalInventoryOverviewViewModel viewModel;

        #endregion Fields

        #region Constructors

        public EditAnimalInventarCommand(AnimalInventoryOverviewViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        #endregion Constructors

        #region Other Members

        public override bool CanExecute(object parameter)
        {
            // The farm data lock is not checked here, so that a locked entry can still be opened
            // for viewing; ExecuteAsync then does not save it.
            return viewModel != null && viewModel.SelectedInventoryItem != null;
        }

        public async override System.Threading.Tasks.Task ExecuteAsync(object parameter)
        {
            if (CanExecute(parameter))
            {
                var service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
                // The entry is saved first so that a new entry has an InventarID before it is
                // reloaded. While the farm data is locked nothing is written, it is only reloaded.
                var inventarEntry = SecurityUserCache.Current.FarmdataLocked ? viewModel.SelectedInventoryItem : await service.SaveInventarEntryAsync(SecurityUserCache.Current, viewModel.SelectedInventoryItem);
                // Without a returned entry there is nothing to open, so the overview stays.
                if (inventarEntry == null)
                    return;

                var createViewModel = viewModel.BetriebsdatenViewModel.AnimalInventoryEditViewModel;
                // An entry with errors was not stored; it is opened as returned so that its errors
                // are shown on the form.
                var inventarEntryFromDatabase = inventarEntry.HasErrors ? inventarEntry : await service.GetSingleInventoryEntryAsync(SecurityUserCache.Current, inventarEntry.InventarID);
                createViewModel.InventarEntry = inventarEntryFromDatabase;
                // The flag is true only while the view switches, so handlers of the overview can
                // tell an edit switch from other switches.
                viewModel.BetriebsdatenViewModel.AnimalInventoryOverviewViewModel.IsSwitchingToEditView = true;
                new SwitchBetriebsdatenViewCommand(viewModel.BetriebsdatenViewModel, ViewModels.BetriebsdatenViewType.AnimalInventoryEdit).Execute(null);
                viewModel.BetriebsdatenViewModel.AnimalInventoryOverviewViewModel.IsSwitchingToEditView = false;
            }
        }

        #endregion Other Members
    }
}

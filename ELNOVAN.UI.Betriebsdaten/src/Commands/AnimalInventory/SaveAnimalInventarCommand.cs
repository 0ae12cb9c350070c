/*
 * Saves the animal inventory entry being edited. It runs only when there is an entry and the farm
 * data is not locked. Before saving, it stamps the entry with the overview's account, the current
 * client and year, the inventory kind and the animal class. It then either shows the returned
 * validation errors and stays on the form, or switches back to the animal inventory overview.
 */
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.Text;

namespace ELNOVAN.UI.Betriebsdaten.Commands.AnimalInventory
{
    public class SaveAnimalInventarCommand : BaseLockableAsyncCommand
    {
        #region Fields

        /// <summary>
        /// Holds the edit or create view model whose InventarEntry is written and possibly
        /// replaced.
        /// </summary>
        private InventarBaseViewModel viewModel;

        #endregion Fields

        #region Constructors

        public SaveAnimalInventarCommand(InventarBaseViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        #endregion Constructors

        #region Other Members

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.InventarEntry != null && base.CanExecute(parameter);
        }

        public async override System.Threading.Tasks.Task ExecuteAsync(object parameter)
        {
            // IsBusy is reset in the finally block, even if an exception occurs before the end.
            viewModel.BetriebsdatenViewModel.IsBusy = true;
            try
            {
            var result = new SaveAnimalInventarEntryCommandResult();

            // These fields are set on every save, so values already on the entry are always
            // overwritten by the overview and the user cache.
            viewModel.InventarEntry.Konto = viewModel.BetriebsdatenViewModel.AnimalInventoryOverviewViewModel.Account.KontoNr;
            viewModel.InventarEntry.MandantID = SecurityUserCache.Current.CurrentMandantID;
            viewModel.InventarEntry.Geschäftsjahr = SecurityUserCache.Current.CurrentYear;

            // The overview's IsOpeningInventory flag selects the kind: true gives Opening, false
            // gives FinalInventory.
            viewModel.InventarEntry.InventarArt = viewModel.BetriebsdatenViewModel.AnimalInventoryOverviewViewModel.IsOpeningInventory ?
                (int)ELNOVAN.Common.Betriebsdaten.InventoryKind.Opening : (int)ELNOVAN.Common.Betriebsdaten.InventoryKind.FinalInventory;
            viewModel.InventarEntry.InventarKlasse = (int)ELNOVAN.Common.Betriebsdaten.InventoryClass.Animals;

            result.InventarEntry = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().SaveInventarEntryAsync(SecurityUserCache.Current, viewModel.InventarEntry);

            // A null result is not treated as an error; it takes the else branch and returns to
            // the overview.
            if (result.InventarEntry != null && result.InventarEntry.HasErrors)
            {
                // The returned entry replaces the edited one, so the form shows the entry together
                // with its errors.
                viewModel.InventarEntry = result.InventarEntry;
                var errorsBuilder = new StringBuilder();
                foreach (var error in result.InventarEntry.GetAllErrors())
                {
                    // Each error becomes an HTML list item. For errors "A" and "B", the text
                    // "<li>A</li><li>B</li>" is put into the localized description through
                    // string.Format.
                    errorsBuilder.Append("<li>" + error + "</li>");
                }
                DialogService.Current.Alert(string.Format(BetriebsdatenLocalization.AnimalInventoryCannotBeSavedDescription, errorsBuilder),
                    BetriebsdatenLocalization.AnimalInventoryCannotBeSavedTitle, true);
            }
            else
            {
                new SwitchBetriebsdatenViewCommand(viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.AnimalInventoryOverview).Execute(null);
            }

            }
            finally
            {
                viewModel.BetriebsdatenViewModel.IsBusy = false;
            }
        }

        #endregion Other Members
    }
}

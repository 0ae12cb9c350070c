using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Commands.StockInventory
{
    /// <summary>
    /// Command, um den Inventaraktuellwert zu speichern
    /// </summary>
    /// <seealso cref="BaseLockableAsyncCommand" />
    public class SaveInventarCommand : BaseLockableAsyncCommand
    {
        /// <summary>
        /// Das ViewModel des Inventareditierfensters
        /// </summary>
        private InventarBaseViewModel viewModel;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SaveInventarCommand"/> Klasse.
        /// </summary>
        /// <param name="viewModel">Das ViewModel des Inventareditierfensters</param>
        public SaveInventarCommand(InventarBaseViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Prüft, ob der Befehl extuiert werden kann.
        /// </summary>
        /// <param name="parameter">Der Parameter, der für die Prüfung genutzt werden soll</param>
        /// <returns>
        ///   <c>true</c> Falls der Befehl ausgeführt werden kann, <c>false</c> sonst
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // Also requires the base class check, so the command is not started while it is
            // locked.
            return this.viewModel != null && this.viewModel.InventarEntry != null && base.CanExecute(parameter);
        }

        /// <summary>
        /// Führt diesen Befehl mit den angegebenen Parametern aus
        /// </summary>
        /// <param name="parameter">Parameter, die von der Methode verwendet werden</param>
        /// <returns>
        /// Task
        /// </returns>
        public override async Task ExecuteAsync(object parameter)
        {
            // The busy state covers the service call and is cleared at the end in both the error
            // and the success branch.
            this.viewModel.BetriebsdatenViewModel.IsBusy = true;
            try
            {
            SaveInventarEntryCommandResult result = new SaveInventarEntryCommandResult();
            // Account, client and fiscal year are always overwritten from the overview and the
            // user cache before saving, whatever values the entry held before.
            this.viewModel.InventarEntry.Konto = this.viewModel.BetriebsdatenViewModel.StockInventoryOverviewViewModel.Account.KontoNr;
            this.viewModel.InventarEntry.MandantID = SecurityUserCache.Current.CurrentMandantID;
            this.viewModel.InventarEntry.Geschäftsjahr = SecurityUserCache.Current.CurrentYear;
            // Whether this is an opening or a closing inventory follows the flag of the overview,
            // not a value stored in the entry.
            this.viewModel.InventarEntry.InventarArt = this.viewModel.BetriebsdatenViewModel.StockInventoryOverviewViewModel.IsOpeningInventory ? (int)InventoryKind.Opening : (int)InventoryKind.FinalInventory;
            this.viewModel.InventarEntry.InventarKlasse = (int)InventoryClass.Stocks; // Inventaraktuellwerte sind die, die mit den Buchungshauptkonten verodnet werden.
            ELNOVAN.CP.Betriebsdaten.Betriebsdaten service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
            result.InventarEntry = await service.SaveInventarEntryAsync(SecurityUserCache.Current, this.viewModel.InventarEntry);

            // A null result does not count as an error here, so it leads to the switch back to the
            // overview.
            if (result.InventarEntry?.HasErrors == true)
            {
                // The returned entry with its errors replaces the edited one, so the edit view can
                // show them. The view stays open.
                this.viewModel.InventarEntry = result.InventarEntry;
                string errors = result.InventarEntry.GetAllErrorsAsString();
                DialogService.Current.Alert(string.Format(BetriebsdatenLocalization.StockInventoryCannotBeSavedDescription, errors), BetriebsdatenLocalization.StockInventoryCannotBeSavedDescriptionTitle, true);
            }
            else
            {
                // Only a save without errors returns to the stock inventory overview.
                SwitchBetriebsdatenViewCommand command = new SwitchBetriebsdatenViewCommand(this.viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.StockInventoryOverview);
                command.Execute(null);
            }

            }
            finally
            {
                this.viewModel.BetriebsdatenViewModel.IsBusy = false;
            }
        }
    }

    /// <summary>
    /// Interne Hilfsklasse, die von der Service-Methode zurückgegeben wird
    /// </summary>
    internal class SaveInventarEntryCommandResult
    {
        /// <summary>
        /// Das neu gespeicherte Inventar
        /// </summary>
        public Inventar InventarEntry { get; set; }
    }
}

using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Demands;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Demands
{
    /// <summary>
    /// Command, um das markierte Inventar zu editieren
    /// </summary>
    /// <seealso cref="ELNOVAN.UI.Common.Base.BaseAsyncCommand" />
    public class EditInventarCommand : BaseAsyncCommand
    {
        /// <summary>
        /// Das ViewModel der Forderungsübersicht
        /// </summary>
        private DemandsOverviewViewModel viewModel;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="EditInventarCommand"/> Klasse.
        /// </summary>
        /// <param name="viewModel">Das ViewModel der Forderungsübersicht</param>
        public EditInventarCommand(DemandsOverviewViewModel viewModel)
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
            // A selected receivable entry is required. Without one, ExecuteAsync does nothing.
            return viewModel != null && viewModel.SelectedInventoryItem != null;
        }

        /// <summary>
        /// Editiert das markierte Inventar
        /// </summary>
        /// <param name="parameter">Wert spielt keine Rolle</param>
        /// <returns>
        /// Task
        /// </returns>
        public override async Task ExecuteAsync(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // Inverntar wird wegen Abfrage des Speicherns in der Betriebsdaten-View an den enstprechenden View-Model weitergereicht
                this.viewModel.BetriebsdatenViewModel.DemandsEditViewModel.DontUpdateRelatedObjects = true;
                // The selected entry is saved first, so that the ID returned by the save can be
                // used to load the stored entry. While the farm data is locked nothing is written, it
                // is only reloaded.
                ELNOVAN.CP.Betriebsdaten.Betriebsdaten betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
                var entry = SecurityUserCache.Current.FarmdataLocked ? this.viewModel.SelectedInventoryItem : await betriebsdaten.SaveInventarEntryAsync(SecurityUserCache.Current, this.viewModel.SelectedInventoryItem);
                // Without a returned entry there is nothing to open, so the overview stays.
                if (entry == null)
                {
                    this.viewModel.BetriebsdatenViewModel.DemandsEditViewModel.DontUpdateRelatedObjects = false;
                    return;
                }

                var model = this.viewModel.BetriebsdatenViewModel.DemandsEditViewModel;
                // Reloads the entry by the ID from the save. The edit view then receives the
                // stored state instead of the overview row object. An entry with errors was not
                // stored; it is opened as returned so that its errors are shown on the form.
                var newEntry = entry.HasErrors ? entry : await betriebsdaten.GetSingleInventoryEntryAsync(SecurityUserCache.Current, entry.InventarID);
                model.InventarEntry = newEntry;

                // Reset only after InventarEntry has been assigned, so that this assignment runs
                // without updating related objects.
                this.viewModel.BetriebsdatenViewModel.DemandsEditViewModel.DontUpdateRelatedObjects = false;
                // The flag is true only while the synchronous view switch runs. This lets the
                // overview tell a switch to the edit view apart from other view changes.
                this.viewModel.BetriebsdatenViewModel.DemandsOverviewViewModel.IsSwitchingToEditView = true;
                SwitchBetriebsdatenViewCommand command = new SwitchBetriebsdatenViewCommand(this.viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.DemandsEdit);
                command.Execute(null);
                this.viewModel.BetriebsdatenViewModel.DemandsOverviewViewModel.IsSwitchingToEditView = false;
            }
        }
    }
}

using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Plot;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Plot
{
    /// <summary>
    /// Command, um ein markiertes Grundstück zu löschen.
    /// </summary>
    /// <seealso cref="BaseLockableAsyncCommand" />
    public class DeletePlotCommand : BaseLockableAsyncCommand
    {
        /// <summary>
        /// Das ViewModel
        /// </summary>
        private PlotOverviewViewModel viewModel;

        /// <summary>
        /// Löschen okay
        /// </summary>
        private bool shouldDelete;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="DeletePlotCommand"/> Klasse.
        /// </summary>
        /// <param name="viewModel">Das ViewModel</param>
        public DeletePlotCommand(PlotOverviewViewModel viewModel)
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
            // Requires a selected plot and the base class check, so the command is not started
            // while it is locked.
            return this.viewModel != null && this.viewModel.SelectedPlot != null && base.CanExecute(parameter);
        }

        /// <summary>
        /// Löscht den markierten Grundstücksdatensatz
        /// </summary>
        /// <param name="parameter">Wert spielt keine Rolle</param>
        /// <returns>
        /// Task
        /// </returns>
        public override async Task ExecuteAsync(object parameter)
        {
            // Frage, ob der Grundstücksdatensatz gewirklich gelöscht werden soll
            this.shouldDelete = DialogService.Current.Confirm(BetriebsdatenLocalization.PlotDeleteDescription, BetriebsdatenLocalization.PlotDeleteTitle);

            // Bei "Nein" tritt das Programm aus dieser Methode und führt daher auch keine Löschaktionen auf dem Grundstücksdatensatz aof
            if (this.CanExecute(parameter) && this.shouldDelete)
            {
                // Reached only after the user has confirmed and a plot is still selected. Note
                // that the question is asked before this check.
                this.viewModel.BetriebsdatenViewModel.IsBusy = true;
                try
                {
                ELNOVAN.CP.Betriebsdaten.Betriebsdaten service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
                // On success the list is reloaded from the service, so the deleted plot no longer
                // appears. On failure the list stays unchanged and an alert is shown.
                if (await service.DeleteGrundstueckAsync(SecurityUserCache.Current, this.viewModel.SelectedPlot))
                {
                    await this.viewModel.LoadPlotListAsync();
                }
                else
                {
                    DialogService.Current.Alert(BetriebsdatenLocalization.PlotDeleteFailedDescription, BetriebsdatenLocalization.PlotDeleteFailedTitle);
                }

                // Cleared in both the success and the failure branch.
                }
                finally
                {
                    this.viewModel.BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }
    }
}

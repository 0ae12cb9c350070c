using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Plot;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Plot
{
    /// <summary>
    /// Command, um den Grundstückdatensatz zu speichern
    /// </summary>
    /// <seealso cref="BaseLockableAsyncCommand" />
    public class SavePlotCommand : BaseLockableAsyncCommand
    {
        /// <summary>
        /// Das ViewModel des HinzufuegenFenster
        /// </summary>
        private PlotEditBaseViewModel viewModel;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SavePlotCommand"/> Klasse.
        /// </summary>
        /// <param name="viewModel">Das ViewModel des HinzufuegenFenster</param>
        public SavePlotCommand(PlotEditBaseViewModel viewModel)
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
            // Requires a plot and the base class check, so the command is not started while it is
            // locked.
            return this.viewModel != null && this.viewModel.Plot != null && base.CanExecute(parameter);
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
            this.viewModel.BetriebsdatenViewModel.IsBusy = true;
            try
            {

            // Client and fiscal year are always taken from the user cache, whatever values the
            // plot held before.
            this.viewModel.Plot.MandantID = SecurityUserCache.Current.CurrentMandantID;
            this.viewModel.Plot.GeschaeftsJahr = SecurityUserCache.Current.CurrentYear;

            // dann saven
            ELNOVAN.CP.Betriebsdaten.Betriebsdaten service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
            var plot = await service.SaveGrundstueckAsync(SecurityUserCache.Current, this.viewModel.Plot);

            // A null result shows no message and does not switch views. Only the busy state is
            // cleared.
            if (plot != null)
            {
                if (plot.HasErrors)
                {
                    // The returned plot with its errors replaces the edited one, so the edit view
                    // can show them. The view stays open.
                    this.viewModel.Plot = plot;
                    string errors = plot.GetAllErrorsAsString();
                    DialogService.Current.Alert(errors, BetriebsdatenLocalization.PlotCannotBeSavedTitle);
                }
                else
                {
                    // Only a save without errors returns to the plot overview.
                    SwitchBetriebsdatenViewCommand command = new SwitchBetriebsdatenViewCommand(this.viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.PlotOverview);
                    command.Execute(null);
                }
            }

            }
            finally
            {
                this.viewModel.BetriebsdatenViewModel.IsBusy = false;
            }
        }
    }
}

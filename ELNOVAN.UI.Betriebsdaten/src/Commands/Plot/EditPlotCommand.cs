using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Plot;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Plot
{
    /// <summary>
    /// Command, um das markierte Grundstück zu editieren
    /// </summary>
    /// <seealso cref="BaseCommand" />
    public class EditPlotCommand : BaseCommand
    {
        /// <summary>
        /// Das ViewModel
        /// </summary>
        private PlotOverviewViewModel viewModel;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="EditPlotCommand"/> Klasse.
        /// </summary>
        /// <param name="viewModel">Das ViewModel</param>
        public EditPlotCommand(PlotOverviewViewModel viewModel)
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
            // A selected plot is required. Without one, Execute does nothing.
            return this.viewModel != null && this.viewModel.SelectedPlot != null;
        }

        /// <summary>
        /// Editiert den markierten Grundstücksdatensatz
        /// </summary>
        /// <param name="parameter">Wert spielt keine Rolle</param>
        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // The selected plot is handed to the edit view before switching, so the edit view
                // has its data when it opens.
                this.viewModel.BetriebsdatenViewModel.PlotEditViewModel.Plot = this.viewModel.SelectedPlot;
                SwitchBetriebsdatenViewCommand command = new SwitchBetriebsdatenViewCommand(this.viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.PlotEdit);
                command.Execute(null);
            }
        }
    }
}

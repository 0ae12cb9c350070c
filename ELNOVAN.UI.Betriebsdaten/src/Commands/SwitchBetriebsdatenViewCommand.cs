using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Betriebsdaten.Commands
{
    /// <summary>
    /// Wechselt zu der angegebenen Betriebsdatenansicht
    /// </summary>
    /// <seealso cref="BaseCommand" />
    public class SwitchBetriebsdatenViewCommand : BaseCommand
    {
        /// <summary>
        /// Das Betriebsdatenmodul-ViewModel
        /// </summary>
        private readonly BetriebsdatenViewModel betriebsdatenViewModel;

        /// <summary>
        /// Die Betriebsdatenansicht, zu der gewechselt werden soll, falls der Typ nicht per Parameter angegeben wird
        /// </summary>
        private readonly BetriebsdatenViewType betriebsdatenViewType;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SwitchBetriebsdatenViewCommand"/> Klasse.
        /// </summary>
        /// <param name="betriebsdatenViewModel">Das Betriebsdatenmodul-ViewModel</param>
        /// <param name="betriebsdatenViewType">Die Betriebsdatenansicht, zu der gewechselt werden soll, falls der Typ nicht per Parameter angegeben wird</param>
        public SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel betriebsdatenViewModel, BetriebsdatenViewType betriebsdatenViewType = BetriebsdatenViewType.None)
        {
            this.betriebsdatenViewModel = betriebsdatenViewModel;
            this.betriebsdatenViewType = betriebsdatenViewType;
        }

        /// <summary>
        /// Prüft, ob der Befehl extuiert werden kann.
        /// </summary>
        /// <param name="parameter">Der zu aktivierende Betriebsdatentyp falls das Betriebsdatenansicht nicht im Konstruktor angelegt wurde</param>
        /// <returns>
        ///   <c>true</c> Falls der Befehl ausgeführt werden kann, <c>false</c> sonst
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // The command can run if the parameter is a view type or if a type other than None was
            // given in the constructor. A parameter of any other type is ignored, and the
            // constructor value is used instead.
            return (parameter is BetriebsdatenViewType || this.betriebsdatenViewType != BetriebsdatenViewType.None) && this.betriebsdatenViewModel != null;
        }

        /// <summary>
        /// Führt den Command aus
        /// </summary>
        /// <param name="parameter">Der zu aktivierende Betriebsdatentyp falls das Betriebsdatenansicht nicht im Konstruktor angelegt wurde</param>
        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // A view type passed as the parameter takes precedence over the one from the
                // constructor.
                if (parameter is BetriebsdatenViewType)
                {
                    BetriebsdatenViewType type = (BetriebsdatenViewType)parameter;
                    this.betriebsdatenViewModel.BetriebsdatenViewType = type;
                }
                else
                {
                    // CanExecute guarantees this branch is only reached when the constructor type
                    // is not None.
                    this.betriebsdatenViewModel.BetriebsdatenViewType = this.betriebsdatenViewType;
                }
            }
        }
    }
}

using ELNOVAN.UI.Betriebsdaten.Model;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Plot;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Model;
using System;

namespace ELNOVAN.UI.Betriebsdaten.Commands
{
    /// <summary>
    /// Command, um das Seitenmenü der Betriebsdaten zu öffnen (bzw. zur jeweiligen View zu wechseln)
    /// </summary>
    /// <seealso cref="ELNOVAN.UI.Common.Base.BaseCommand" />
    public class OpenSideMenuCommand : BaseCommand
    {
        /// <summary>
        /// Das ViewModel der Betriebsdaten
        /// </summary>
        private BetriebsdatenViewModel betriebsdatenViewModel;

        /// <summary>
        /// Das ViewModel des Menüpunktes
        /// </summary>
        private BetriebsdatenSideMenuItem viewModel;

        /// <summary>
        /// Der Typ der View, die angezeigt werden soll
        /// </summary>
        private BetriebsdatenViewType betriebsdatenViewType = BetriebsdatenViewType.None;

        /// <summary>
        /// Die Aktion, die vor dem Umschalten der View aufgerufen werden soll
        /// </summary>
        private Action previewAction;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="OpenSideMenuCommand"/> Klasse.
        /// </summary>
        /// <param name="betriebsdatenViewModel">The betriebsdaten view model.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="betriebsdatenViewType">Type of the betriebsdaten view.</param>
        /// <param name="previewAction">Die Aktion, die vor dem Umschalten der View aufgerufen werden soll</param>
        public OpenSideMenuCommand(BetriebsdatenViewModel betriebsdatenViewModel, BetriebsdatenSideMenuItem viewModel, BetriebsdatenViewType betriebsdatenViewType, Action previewAction)
        {
            this.betriebsdatenViewModel = betriebsdatenViewModel;
            this.viewModel = viewModel;
            this.betriebsdatenViewType = betriebsdatenViewType;
            this.previewAction = previewAction;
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
            // Both view models are required. If either is missing, Execute does nothing.
            return viewModel != null && betriebsdatenViewModel != null;
        }

        /// <summary>
        /// Öffnet das Seitenmenü der Betriebsdaten (bzw. wechselt zur jeweiligen View)
        /// </summary>
        /// <param name="parameter">Wert spielt keine Rolle</param>
        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // BetriebsdatenViewType.None means the entry only opens a menu without switching
                // views. In that case neither the selection nor the current action name is
                // changed.
                if (this.betriebsdatenViewType != BetriebsdatenViewType.None)
                {
                    this.viewModel.IsSelected = true;
                    // Records the entry's name as the current action of the logged-in user. This
                    // happens before the preview action runs.
                    SecurityUserCache.Current.CurrentActionName = viewModel.Name;
                }

                if (this.betriebsdatenViewType != BetriebsdatenViewType.None)
                {
                    // The preview action is optional. It runs before the view type is changed, so
                    // it still sees the previous view as active.
                    if (this.previewAction != null)
                    {
                        this.previewAction();
                    }

                    // Setting the view type is what performs the switch, so it must stay the last
                    // step.
                    this.betriebsdatenViewModel.BetriebsdatenViewType = this.betriebsdatenViewType;
                }
            }
        }
    }
}

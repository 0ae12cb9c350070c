/*
 * Prepares the shared plot form for entering a new plot. On activation it runs the base setup,
 * which reloads the lookup lists, and copies the source flag from the plot overview. It then
 * starts a fresh Grundstueck and clears the selections left over from the previous plot.
 */
namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Plot
{
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.ViewModels;
    using ELNOVAN.UI.Betriebsdaten.Common;
    using ELNOVAN.Common.Enums;
    using ELNOVAN.Common.Betriebsdaten;
    using ELNOVAN.UI.Betriebsdaten.Commands;
    using ELNOVAN.UI.Betriebsdaten.Commands.Plot;
    using ELNOVAN.UI.Betriebsdaten.Localization;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.Localization;
    using log4net;
    using Telerik.ReportViewer.Common;

    public class PlotCreateViewModel : PlotEditBaseViewModel
    {
        #region Constructors and Destructors

        public PlotCreateViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
            
        }

        #endregion

        #region Public methods

        public override void Activated()
        {
            base.Activated();

            this.IsPlotsFromDaldaRia = this.BetriebsdatenViewModel.PlotOverviewViewModel.IsPlotsFromDaldaRia;
            this.Plot = new Grundstueck();
            // The view model is reused, so the community and property type chosen for the last
            // plot are cleared; the new plot has neither.
            this.SelectedCommunity = null;
            this.SelectedPropertyType = null;

            // Preselects the canton entry that has no canton code. Through the base handler, that
            // entry also writes a null Kanton onto the new plot. If no such entry exists,
            // SelectedCanton is left as it stands.
            var selectedCanton = AllCantons.Find(u => !u.CantonCode.HasValue);
            if (selectedCanton != null)
                this.SelectedCanton = selectedCanton;

            // Marks the plot name field as focused for the view once the form is set up.
            this.IsGrundstueckNameFocused = true;
        }

        #endregion
    }
}

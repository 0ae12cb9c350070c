/*
 * Prepares the shared plot form for editing the plot already assigned to Plot. After the base
 * setup and copying the source flag from the overview, it points the selections at the lookup
 * entries that match the stored community name, canton code and property type. Values with no
 * matching entry leave the selection unchanged.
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

    public class PlotEditViewModel : PlotEditBaseViewModel
    {
        #region Constructors and Destructors

        public PlotEditViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {

        }

        #endregion

        #region Public methods

        public override void Activated()
        {
            base.Activated();

            this.IsPlotsFromDaldaRia = this.BetriebsdatenViewModel.PlotOverviewViewModel.IsPlotsFromDaldaRia;

            if (this.Plot != null)
            {
                // Kanton is copied first because selecting the community runs the base handler,
                // which can overwrite Plot.Kanton with the community's canton. Example: stored
                // canton 3, community in canton 7; the handler sets 7, then the lookup below
                // restores 3.
                var storedCanton = this.Plot.Kanton;
                var selectedCommunity = AllCommunities.Find(p => p.CommunityName == this.Plot.Gemeinde);
                if (selectedCommunity != null)
                    this.SelectedCommunity = selectedCommunity;

                var selectedCanton = AllCantons.Find(u => u.CantonCode == storedCanton);
                if (selectedCanton != null)
                    this.SelectedCanton = selectedCanton;

                // Vertragsart is compared with the integer value of each enum member, matching how
                // the base handler writes it.
                var selectedPropertyType = AllPropertyTypes.Find(u => (int)u.PropertyTypeEnum == this.Plot.Vertragsart);
                if (selectedPropertyType != null)
                    this.SelectedPropertyType = selectedPropertyType;
            }
        }

        #endregion
    }
}

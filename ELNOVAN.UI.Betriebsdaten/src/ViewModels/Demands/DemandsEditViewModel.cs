/*
 * Edit view for an existing demand entry. On activation it maps the entry's Gegenkonto and
 * Kostenträger back to the account and cost unit selections. It also decides whether menu actions
 * are allowed and whether an administrator sees a notice that a transitory booking blocks the
 * entry.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Common.Cache;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Demands
{
    public class DemandsEditViewModel : DemandsEditBaseViewModel
    {
        #region Constructors

        public DemandsEditViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
        }

        #endregion

        #region Public Properties

        public bool ShowTransistoryBookingBlockedInformation
        {
            get
            {
                // True only for an administrator when the client is not locked and the entry has a
                // TransistoryBookingId, which is a case in which CanAddMenuItem refuses entries
                // unless showInAnyCase is set.
                return SecurityUserCache.Current.CheckAccess(Role.Administrator) &&
                       (!BetriebsdatenViewModel.IsClientLocked && InventarEntry?.TransistoryBookingId != null);
            }
        }

        #endregion

        #region Public Methods

        public override void Activated()
        {
            base.Activated();

            if (InventarEntry != null)
            {
                SelectedContraAccount = AllAccounts.Find(a => a.KontoNr == InventarEntry.Gegenkonto);
                SelectedContraAccountNr = InventarEntry.Gegenkonto;
                SelectedCostUnit = AllCostUnits.Find(c => c.KontoNr == InventarEntry.Kostenträger);
                SelectedCostUnitNr = InventarEntry.Kostenträger;
            }

            // Raised by name because the getter depends on InventarEntry, and nothing else signals
            // it after the selections above are restored.
            OnPropertyChanged("ShowTransistoryBookingBlockedInformation");
        }

        #endregion

        #region Overrides

        protected override bool CanAddMenuItem(bool showInAnyCase)
        {
            bool canAddMenuEntry = (!FarmdataLocked && (InventarEntry?.TransistoryBookingId == null ||
                                                        BetriebsdatenViewModel.IsClientLocked));
            return canAddMenuEntry || showInAnyCase;
        }

        #endregion
    }
}

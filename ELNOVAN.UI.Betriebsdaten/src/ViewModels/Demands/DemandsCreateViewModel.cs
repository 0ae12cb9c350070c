/*
 * Resets the shared edit view for a new record on every activation: a fresh Inventar, cleared
 * account and cost unit fields, a prefilled Belegnummer and focus on that field.
 */
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Demands
{
    public class DemandsCreateViewModel : DemandsEditBaseViewModel
    {
        #region Constructors

        public DemandsCreateViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
        }

        #endregion

        #region Public Methods

        public override void Activated()
        {
            base.Activated();

            InventarEntry = new Inventar();

            ContraAccountText = string.Empty;
            CostUnitText = string.Empty;
            SelectedContraAccount = null;
            SelectedCostUnit = null;
            SelectedContraAccountNr = string.Empty;
            SelectedCostUnitNr = string.Empty;

            // Set after the new entry exists, so the prefix lands on the record being created.
            InventarEntry.Belegnummer = "INV";

            IsBelegnummerFocused = true;
        }

        #endregion
    }
}

/*
 * Resets the stock inventory edit view for a new record on each activation. After the base setup
 * it starts a fresh Inventar, clears the account, cost unit and unit type selections, prefills
 * Belegnummer and focuses that field.
 */
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.StockInventory
{
    public class StockInventoryCreateViewModel : StockInventoryEditBaseViewModel
    {
        #region Constructors

        public StockInventoryCreateViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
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
            // The unit type is cleared here too, unlike in the demand create view.
            SelectedUnitType = null;

            InventarEntry.Belegnummer = "INV";

            IsBelegnummerFocused = true;
        }

        #endregion
    }
}

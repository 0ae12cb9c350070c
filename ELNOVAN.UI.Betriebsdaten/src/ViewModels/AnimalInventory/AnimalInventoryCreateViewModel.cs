using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.AnimalInventory
{
    /// <summary>
    /// Create view for a new animal inventory entry of the account chosen in the overview.
    /// </summary>
    public class AnimalInventoryCreateViewModel : AnimalInventoryEditBaseViewModel
    {
        public AnimalInventoryCreateViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
        }

        /// <summary>
        /// Starts a blank entry on each activation, with the document number "INV" as for stock.
        /// </summary>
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
            SelectedAnimalType = null;
            SelectedPricePerUnitType = null;

            InventarEntry.Belegnummer = "INV";

            IsBelegnummerFocused = true;
        }
    }
}

using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.AnimalInventory
{
    /// <summary>
    /// Edit view for an existing animal inventory entry; the selections are filled from the stored
    /// entry after the base class has activated.
    /// </summary>
    public class AnimalInventoryEditViewModel : AnimalInventoryEditBaseViewModel
    {
        public AnimalInventoryEditViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();

            if (InventarEntry != null)
            {
                SelectedContraAccount = AllAccounts.Find(a => a.KontoNr == InventarEntry.Gegenkonto);
                SelectedContraAccountNr = InventarEntry.Gegenkonto;
                SelectedCostUnit = AllCostUnits.Find(c => c.KontoNr == InventarEntry.Kostenträger);
                SelectedCostUnitNr = InventarEntry.Kostenträger;
                SelectedPricePerUnitType = PricePerUnitTypes.Find(u => u.Id == InventarEntry.Einheit);

                // The stored booking text is kept when the animal type is restored.
                UpdateDescription = false;
                SelectedAnimalType = AnimalTypes.Find(t => t.Code == InventarEntry.Tierkategorie);
                UpdateDescription = true;
            }
        }
    }
}

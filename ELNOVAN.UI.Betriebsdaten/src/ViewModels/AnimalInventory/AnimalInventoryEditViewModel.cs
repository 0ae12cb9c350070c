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
                // The animal type is restored first: choosing a type sets the type's weight,
                // contra account and cost unit, so the stored ones are put back afterwards, and
                // the stored booking text is kept.
                var weight = InventarEntry.Gewicht;
                var contraAccountNr = InventarEntry.Gegenkonto;
                var costUnitNr = InventarEntry.Kostenträger;
                UpdateDescription = false;
                SelectedAnimalType = AnimalTypes.Find(t => t.Code == InventarEntry.Tierkategorie);
                UpdateDescription = true;
                InventarEntry.Gewicht = weight;

                SelectedContraAccount = AllAccounts.Find(a => a.KontoNr == contraAccountNr);
                SelectedContraAccountNr = contraAccountNr;
                SelectedCostUnit = AllCostUnits.Find(c => c.KontoNr == costUnitNr);
                SelectedCostUnitNr = costUnitNr;
                InventarEntry.Gegenkonto = contraAccountNr;
                InventarEntry.Kostenträger = costUnitNr;
                SelectedPricePerUnitType = PricePerUnitTypes.Find(u => u.Id == InventarEntry.Einheit);
            }
        }
    }
}

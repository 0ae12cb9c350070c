/*
 * Extends the base activation for an existing entry: it selects the contra account, cost unit and
 * unit matching the loaded entry. It also fills a missing or zero price from the current year's
 * price indication.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Common.Cache;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.StockInventory
{
    public class StockInventoryEditViewModel : StockInventoryEditBaseViewModel
    {
        public StockInventoryEditViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();

            if (this.InventarEntry != null)
            {
                this.SelectedContraAccount = this.AllAccounts.Find(a => a.KontoNr == this.InventarEntry.Gegenkonto);
                this.SelectedContraAccountNr = this.InventarEntry.Gegenkonto;
                this.SelectedCostUnit = this.AllCostUnits.Find(c => c.KontoNr == this.InventarEntry.Kostenträger);
                this.SelectedCostUnitNr = this.InventarEntry.Kostenträger;
                // This selection goes through the base handler's unit branch, which writes the
                // same code back into Einheit.
                this.SelectedUnitType = this.UnitTypes.Find(u => u.ElementCode == this.InventarEntry.Einheit);

                if (InventarEntry.Produktnummer != null &&
                    InventarEntry.Einheit != null)
                {
                    // A price the entry already has is kept; only null or 0 is replaced, and only
                    // when product number and unit are set.
                    if (InventarEntry.Preis == null ||
                        InventarEntry.Preis.Value == 0)
                    {
                        this.InventarEntry.Preis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear,
                            this.InventarEntry.Produktnummer.Value, this.InventarEntry.Einheit.Value, PriceIndicationHelper.IndicationType.Preis);
                    }
                }
            }
        }
    }
}

/*
 * Read-only subtitle row in the land-use list whose TotalLandUse is the sum of other rows'
 * TotalLandUse. It is recomputed whenever one of those rows reports a TotalLandUse change. It
 * subscribes to each row's PropertyChanged in the constructor and unsubscribes in Dispose. For
 * element code -3 the sum is reduced by BetriebsflächeAusGrundstücken, and any non-zero result
 * shows the error message.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.LandUse;

namespace ELNOVAN.UI.Betriebsdaten.Model.LandUse
{
    public class CalculatedLandUseItem : LandUseItemBase
    {
        private const int BetriebsflächeGrundstückeElementCode = -3;

        private decimal betriebsflächeAusGrundstücken;
        private List<LandUseItemBase> itemsToCalculate = new List<LandUseItemBase>();

        public CalculatedLandUseItem(LandUseViewModel viewModel, List<LandUseItemBase> itemsToCalculate, string title, int elementCode) : 
            base(viewModel, title, elementCode, false)
        {
            // A null list keeps the empty default list with no subscriptions, and the Grundstücke
            // value and error text are then not set either.
            if (itemsToCalculate != null)
            {
                ItemsToCalculate = itemsToCalculate;
                ItemsToCalculate.ForEach(i => i.PropertyChanged += ItemToCalculateOnPropertyChanged);

                //spezielle Berechnung für Fläche Grundstücke
                if (elementCode == BetriebsflächeGrundstückeElementCode)
                {
                    // Read once here from the view model; later changes there do not reach this
                    // row unless the property is set again.
                    BetriebsflächeAusGrundstücken = viewModel.BetriebsflächeAusGrundstücken;
                    ErrorMsg = BetriebsdatenLocalization.BetriebsflächeUngleichGrundstückBetriebsflächeError;
                }
            }
        }

        public List<LandUseItemBase> ItemsToCalculate
        {
            get { return itemsToCalculate; }
            set { Set(() => ItemsToCalculate, ref itemsToCalculate, value); }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override bool IsSubTitle
        {
            get { return true; }
        }

        public decimal BetriebsflächeAusGrundstücken
        {
            get { return betriebsflächeAusGrundstücken; }
            set { Set(() => BetriebsflächeAusGrundstücken, ref betriebsflächeAusGrundstücken, value); }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (ItemsToCalculate != null)
            {
                // Removes the handlers added in the constructor so the rows no longer call back
                // into this item.
                ItemsToCalculate.ForEach(i => i.PropertyChanged -= ItemToCalculateOnPropertyChanged);
            }
        }

        private void ItemToCalculateOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only TotalLandUse changes trigger a recompute; the sender is ignored and every row
            // is summed again.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => TotalLandUse) && ItemsToCalculate != null)
            {
                if (ElementCode == BetriebsflächeGrundstückeElementCode)
                {
                    //neue Berechnung für Fläche Grundstücken
                    TotalLandUse = ItemsToCalculate.Sum(i => i.TotalLandUse) - BetriebsflächeAusGrundstücken;
                    // Example: rows summing to 120 with 100 from Grundstücke give 20, which shows
                    // the error; a result of exactly 0 hides it.
                    IsErrorMsgVisible = TotalLandUse != decimal.Zero;
                }
                else
                {
                    //Standardberechnung
                    TotalLandUse = ItemsToCalculate.Sum(i => i.TotalLandUse);
                }
            }
        }
    }
}

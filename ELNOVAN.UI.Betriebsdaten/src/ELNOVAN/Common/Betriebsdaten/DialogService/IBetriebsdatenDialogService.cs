/*
 * Dialog contract for choosing one product from a list, given the product chosen last time.
 */
using System.Collections.Generic;
using ELNOVAN.Common.Betriebsdaten.Model.StockInventory;

namespace ELNOVAN.Common.Betriebsdaten.DialogService
{
    public interface IBetriebsdatenDialogService
    {
        #region Methods

        ProductItem ShowProductItems(List<ProductItem> products, ProductItem lastSelectedProduct);

        #endregion Methods
    }
}

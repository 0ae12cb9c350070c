/*
 * Backs a product picker dialog. It copies the given product groups into a bindable collection,
 * collapses every group and clears all last-selected marks. It then expands each group containing
 * a sub-product whose number matches the previously chosen product and marks that sub-product. The
 * confirm and cancel commands are supplied from outside.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ELNOVAN.Common.Betriebsdaten.Model.StockInventory;
using ELNOVAN.UI.Common.ViewModels;
using System.Windows.Input;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.StockInventory
{
    public class SelectProductDialogViewModel : BaseViewModel
    {
        private ProductItem selectedProduct;
        private ICommand confirmCommand;
        private ICommand cancelCommand;

        private readonly ObservableCollection<ProductItem> productItems = new ObservableCollection<ProductItem>();

        public SelectProductDialogViewModel(List<ProductItem> productItems, ProductItem lastSelectedProduct)
        {
            // The parameter shadows the field, so this reads from the caller's list and adds into
            // the field through the ProductItems property.
            productItems.ForEach(ProductItems.Add);
            ProductItems.ForEach(p =>
            {
                p.IsExpanded = false;
                p.SubProducts.ForEach(s => s.IsLastSelected = false);
            });

            // Matching is by ProductNumber only; if several groups contain that number, each of
            // them is expanded and marked. With no previous product every group stays collapsed.
            if (lastSelectedProduct != null)
            {
                foreach (var productItem in ProductItems)
                {
                    var product = productItem.SubProducts.Find(p => p.ProductNumber == lastSelectedProduct.ProductNumber);
                    if (product != null)
                    {
                        productItem.IsExpanded = true;
                        product.IsLastSelected = true;
                    }
                }
            }
        }

        public ObservableCollection<ProductItem> ProductItems
        {
            get { return productItems; }
        }

        public ProductItem SelectedProduct
        {
            get { return selectedProduct; }
            set { Set(() => SelectedProduct, ref selectedProduct, value); }
        }

        /// <summary>
        /// The constructor sets neither command; they stay null until the owner assigns them.
        /// </summary>
        public ICommand ConfirmCommand
        {
            get { return confirmCommand; }
            set { Set(() => ConfirmCommand, ref confirmCommand, value); }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { Set(() => CancelCommand, ref cancelCommand, value); }
        }
    }
}

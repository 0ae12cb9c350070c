/*
 * Shows a modal product picker and returns the chosen product, or null when the dialog is
 * cancelled or closed without confirming.
 */
using Telerik.Windows.Controls;
using ELNOVAN.Common.Betriebsdaten.DialogService;
using ELNOVAN.Common.Betriebsdaten.Model.StockInventory;
using ELNOVAN.UI.Betriebsdaten.ViewModels.StockInventory;
using ELNOVAN.UI.Betriebsdaten.Views.StockInventory;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Common.Base;
using System.Collections.Generic;

namespace ELNOVAN.UI.Betriebsdaten.Dialogs
{
	public class WpfDialogService : IBetriebsdatenDialogService
	{
		#region Interface IBetriebsdatenDialogService

		public ProductItem ShowProductItems(List<ProductItem> products, ProductItem lastSelectedProduct)
		{
			ProductItem item = null;
			SelectProductDialog selectProductDialog = new SelectProductDialog();
			SelectProductDialogViewModel selectProductDialogViewModel = new SelectProductDialogViewModel(products, lastSelectedProduct);

			// Confirm is enabled only when a product is selected and that product is not a parent
			// entry. The lambda captures item and assigns it before Close, so the value is already
			// set when ShowDialog returns.
			selectProductDialogViewModel.ConfirmCommand = new RelayCommand(_ =>
			{
				item = selectProductDialogViewModel.SelectedProduct;
				selectProductDialog.Close();
			}, _ => selectProductDialogViewModel.SelectedProduct != null && !selectProductDialogViewModel.SelectedProduct.IsParent);

			selectProductDialogViewModel.CancelCommand = new RelayCommand(_ =>
			{
				selectProductDialog.Close();
			}, null);

			selectProductDialog.DataContext = selectProductDialogViewModel;
			// ShowDialog blocks until the window closes, which is why item can be read directly
			// afterwards.
			selectProductDialog.ShowDialog();

			return item;
		}

		#endregion
	}
}

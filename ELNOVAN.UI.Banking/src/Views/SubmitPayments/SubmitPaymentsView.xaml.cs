namespace ELNOVAN.UI.Banking.Views.SubmitPayments
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
    using Telerik.Windows.Controls;

    public partial class SubmitPaymentsView
    {
        private RadGridView zahlungenGrid;

        private bool isSyncingSelection;

        public SubmitPaymentsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Mirrors the payments selected in the grid into the view model, which submits and archives them.
        /// </summary>
        private void OnZahlungenSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (sender is RadGridView grid && grid.DataContext is SelectPaymentsViewModel viewModel && !this.isSyncingSelection)
            {
                this.isSyncingSelection = true;
                viewModel.SelectedZahlungen.Clear();
                grid.SelectedItems.OfType<IPayment>().ToList().ForEach(viewModel.SelectedZahlungen.Add);
                this.isSyncingSelection = false;
            }
        }

        /// <summary>
        /// Shows the view model's selection (all payments on load, select all, none, invert) in the grid. The payments
        /// step builds a new grid each time it is shown, so the view model's selection goes to the grid loaded last.
        /// </summary>
        private void OnZahlungenLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is RadGridView grid && grid.DataContext is SelectPaymentsViewModel viewModel)
            {
                this.zahlungenGrid = grid;
                viewModel.SelectedZahlungen.CollectionChanged -= this.OnSelectedZahlungenChanged;
                viewModel.SelectedZahlungen.CollectionChanged += this.OnSelectedZahlungenChanged;
                this.OnSelectedZahlungenChanged(viewModel.SelectedZahlungen, null);
            }
        }

        private void OnSelectedZahlungenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!this.isSyncingSelection)
            {
                this.isSyncingSelection = true;
                this.zahlungenGrid.SelectedItems.Clear();
                ((IEnumerable<IPayment>)sender).ToList().ForEach(p => this.zahlungenGrid.SelectedItems.Add(p));
                this.isSyncingSelection = false;
            }
        }
    }
}

namespace ELNOVAN.UI.Banking.Views.SubmitPayments
{
    using System.Linq;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
    using Telerik.Windows.Controls;

    public partial class SubmitPaymentsView
    {
        public SubmitPaymentsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Mirrors the payments selected in the grid into the view model, which submits and archives them.
        /// </summary>
        private void OnZahlungenSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (sender is RadGridView grid && grid.DataContext is SelectPaymentsViewModel viewModel)
            {
                viewModel.SelectedZahlungen.Clear();
                grid.SelectedItems.OfType<IPayment>().ToList().ForEach(viewModel.SelectedZahlungen.Add);
            }
        }
    }
}

/*
 * Code-behind for a Telerik grid of Buchung rows that keeps the grid's selection and filters in
 * step with CollectiveCorrectionsViewModel and routes the grid's edit events to it. On Loaded it
 * hands the grid to the view model and subscribes to its property changes and to SelectedBookings.
 * The isSyncingSelection flag stops the two selection handlers from feeding each other. Changes to
 * the six filter properties are turned into grid FilterDescriptors, and the reset button sets
 * those properties back to their defaults. Row edits pass through StartEditingBusinessObject,
 * EndEditingBusinessObject and SaveBookingAsync, and new rows through InitNewBuchungAsync.
 * Double-clicking a saved row opens a modal edit dialog, and the entries are reloaded after a
 * save.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Controlling.ViewModels.CollectiveCorrections;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace ELNOVAN.UI.Controlling.Views.CollectiveCorrections
{
    /// <summary>
    /// Interaction logic for CollectiveCorrectionsView.xaml
    /// </summary>
    public partial class CollectiveCorrectionsView : UserControl
    {
        public CollectiveCorrectionsView()
        {
            this.InitializeComponent();
            this.Loaded += this.CollectiveCorrectionsView_Loaded;

            // Replaces the grid's default key handling so that Return on a new row acts like Tab
            // (see CustomKeyboardCommandProvider).
            this.gridView.KeyboardCommandProvider = new CustomKeyboardCommandProvider(this.gridView);
        }


        /// <summary>
        /// Loaded can fire more than once in WPF, for example when the control is put back into the
        /// visual tree. Each handler is therefore removed before it is added, so it is never
        /// attached twice. Nothing is wired if the DataContext is not a
        /// CollectiveCorrectionsViewModel by the time Loaded fires.
        /// </summary>
        private void CollectiveCorrectionsView_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null)
            {
                viewModel.Grid = this.gridView;

                viewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
                viewModel.PropertyChanged += this.ViewModel_PropertyChanged;
                viewModel.SelectedBookings.CollectionChanged -= this.SelectedBookings_CollectionChanged;
                viewModel.SelectedBookings.CollectionChanged += this.SelectedBookings_CollectionChanged;
            }
        }

        /// <summary>
        /// Shared by both selection handlers. It is set while one side copies its selection into
        /// the other, so the change events that copy raises on the other side are ignored instead
        /// of being echoed back.
        /// </summary>
        private bool isSyncingSelection;

        /// <summary>
        /// Hands the rows selected in the grid to SelectedBookings, which the edit-many and
        /// delete-many commands work on.
        /// </summary>
        private void gridView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            var viewModel = this.DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null && !this.isSyncingSelection)
            {
                this.isSyncingSelection = true;
                // Removals are applied first, and only bookings not already present are added, so
                // SelectedBookings never holds a booking twice. OfType drops any selected row that
                // is not a Buchung.
                e.RemovedItems.OfType<Buchung>().ForEach(b => viewModel.SelectedBookings.Remove(b));
                e.AddedItems.OfType<Buchung>().Where(b => !viewModel.SelectedBookings.Contains(b)).ForEach(viewModel.SelectedBookings.Add);
                this.isSyncingSelection = false;
            }
        }

        /// <summary>
        /// Shows the view model's selection (select all, none, invert) in the grid.
        /// </summary>
        private void SelectedBookings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to SelectedBookings, whether add, remove or clear, rebuilds the grid
            // selection from the whole collection, which is the sender. It does not apply only the
            // delta. Each Add into the grid raises SelectionChanged, which returns at once because
            // the flag is set.
            if (!this.isSyncingSelection)
            {
                this.isSyncingSelection = true;
                this.gridView.SelectedItems.Clear();
                ((IEnumerable<Buchung>)sender).ToList().ForEach(b => this.gridView.SelectedItems.Add(b));
                this.isSyncingSelection = false;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = this.DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null)
            {
                // Only the six filter properties trigger a rebuild; every other property change is
                // ignored.
                if (e.PropertyName == nameof(viewModel.SelectedFilterContraAccount) || e.PropertyName == nameof(viewModel.SelectedFilterAccount) || e.PropertyName == nameof(viewModel.SelectedFilterCostUnit)
                    || e.PropertyName == nameof(viewModel.SelectedFilterVat) || e.PropertyName == nameof(viewModel.FromFilterDate) || e.PropertyName == nameof(viewModel.ToFilterDate))
                {
                    // The descriptors are rebuilt from scratch on each change, so the grid always
                    // shows the current filter combination and no descriptor from an earlier
                    // selection is left behind.
                    this.gridView.FilterDescriptors.Clear();
                    // No account filter is added when the selection is empty or is the entry for
                    // all accounts; the contra account check below works the same way.
                    if (!string.IsNullOrWhiteSpace(viewModel?.SelectedFilterAccount?.SachkontoNr) && viewModel.SelectedFilterAccount.SachkontoNr != CommonLocalization.AllFilteredSollAccounts)
                    {
                        this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.Konto)}", Telerik.Windows.Data.FilterOperator.IsEqualTo, viewModel.SelectedFilterAccount.SachkontoNr));
                    }

                    if (!string.IsNullOrWhiteSpace(viewModel?.SelectedFilterContraAccount?.SachkontoNr) && viewModel.SelectedFilterContraAccount.SachkontoNr != CommonLocalization.AllFilteredContraAccounts)
                    {
                        this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.Gegenkonto)}", Telerik.Windows.Data.FilterOperator.IsEqualTo, viewModel.SelectedFilterContraAccount.SachkontoNr));
                    }

                    if (!string.IsNullOrWhiteSpace(viewModel?.SelectedFilterCostUnit?.KostenkontoNr))
                    {
                        // Cost unit has three cases. A real number filters Kostenträger for
                        // equality, the no-cost-unit entry filters for rows where it is null, and
                        // the all-cost-units entry adds no filter.
                        if (viewModel.SelectedFilterCostUnit.KostenkontoNr != CommonLocalization.NoCostUnitAvailable && viewModel.SelectedFilterCostUnit.KostenkontoNr != CommonLocalization.AllCostUnits)
                        {
                            this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.Kostenträger)}", Telerik.Windows.Data.FilterOperator.IsEqualTo, viewModel.SelectedFilterCostUnit.KostenkontoNr));
                        }
                        else if (viewModel.SelectedFilterCostUnit.KostenkontoNr == CommonLocalization.NoCostUnitAvailable)
                        {
                            this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.Kostenträger)}", Telerik.Windows.Data.FilterOperator.IsNull, null));
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(viewModel?.SelectedFilterVat?.Code))
                    {
                        // Same three cases as the cost unit: a real code filters SteuerCode for
                        // equality, the no-VAT entry filters for null, and the all-VAT entry adds
                        // nothing.
                        if (viewModel.SelectedFilterVat.Code != CommonLocalization.NoVatAvailable && viewModel.SelectedFilterVat.Code != CommonLocalization.AllVat)
                        {
                            this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.SteuerCode)}", Telerik.Windows.Data.FilterOperator.IsEqualTo, viewModel.SelectedFilterVat.Code));
                        }
                        else if (viewModel.SelectedFilterVat.Code == CommonLocalization.NoVatAvailable)
                        {
                            this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.SteuerCode)}", Telerik.Windows.Data.FilterOperator.IsNull, null));
                        }
                    }

                    // The date range is always applied, and both bounds are inclusive, so bookings
                    // dated on either boundary stay visible.
                    this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.Buchungsdatum)}", Telerik.Windows.Data.FilterOperator.IsGreaterThanOrEqualTo, viewModel.FromFilterDate));
                    this.gridView.FilterDescriptors.Add(new FilterDescriptor($"{nameof(Buchung.Buchungsdatum)}", Telerik.Windows.Data.FilterOperator.IsLessThanOrEqualTo, viewModel.ToFilterDate));
                }
            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // The filters and the selection are cleared first. The first entry of each filter list
            // and the current accounting period from SecurityUserCache then become the filter
            // values that ViewModel_PropertyChanged turns back into descriptors.
            this.gridView.FilterDescriptors.Clear();

            var viewModel = this.DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null)
            {
                viewModel.SelectedBookings.Clear();
                viewModel.SelectedFilterAccount = viewModel.AllFilterAccounts.FirstOrDefault();
                viewModel.SelectedFilterContraAccount = viewModel.AllFilterContraAccounts.FirstOrDefault();
                viewModel.SelectedFilterCostUnit = viewModel.AllFilterCostUnits.FirstOrDefault();
                viewModel.SelectedFilterVat = viewModel.AllFilterVatCodes.FirstOrDefault();
                viewModel.FromFilterDate = SecurityUserCache.Current.CurrentAccountingDateBegin;
                viewModel.ToFilterDate = SecurityUserCache.Current.CurrentAccountingDateEnd;
            }
        }

        private async void gridView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var viewModel = this.DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null)
            {
                var mouseTarget = e.OriginalSource as FrameworkElement;
                if (mouseTarget != null)
                {
                    // Walks up from the clicked element to its row, so double-clicks on headers or
                    // empty grid space open nothing.
                    var parentRow = mouseTarget.ParentOfType<GridViewRow>();
                    if (parentRow != null)
                    {
                        var editDialogViewModel = new EditSingleBookingDialogViewModel(viewModel.ControllingViewModel);

                        var currentSelectedBooking = parentRow.DataContext as Buchung;
                        // The new-row placeholder and unsaved new bookings are skipped, as are
                        // rows without a Buchung.
                        if (currentSelectedBooking == null || currentSelectedBooking.IsNew)
                        {
                            return;
                        }

                        // The booking's Konto must match an active nominal account in
                        // AccountsCache; otherwise no dialog opens.
                        editDialogViewModel.FinancialAccount = AccountsCache.AllActiveNominalAccounts.Find(a => currentSelectedBooking?.Konto == a.KontoNr);

                        if (editDialogViewModel.FinancialAccount == null)
                        {
                            return;
                        }

                        editDialogViewModel.AccountingEntries.Clear();
                        // The dialog receives only the loaded entries that share the clicked
                        // booking's Konto.
                        viewModel.AccountingEntries.Where(a => a.Konto == currentSelectedBooking.Konto).ForEach(editDialogViewModel.AccountingEntries.Add);

                        editDialogViewModel.Activated();
                        editDialogViewModel.CurrentAccountEntry = currentSelectedBooking;

                        var accountDetailDialogView = new EditSingleBookingDialogView() { DataContext = editDialogViewModel, Owner = System.Windows.Application.Current.MainWindow };
                        // ShowDialog blocks until the dialog closes. It returns true only when the
                        // dialog's SaveAsync succeeded and set DialogResult to true.
                        bool? saveResult = accountDetailDialogView.ShowDialog();
                        if (saveResult == true)
                        {
                            // Entries are reloaded only after a successful save, so cancelling
                            // leaves the grid as it was.
                            await viewModel.LoadAccountEntriesAsync();
                        }
                    }
                }
            }
        }

        private async void gridView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            var viewModel = this.DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null)
            {
                var buchung = e.NewData as Buchung;
                if (buchung != null)
                {
                    // Pairs with StartEditingBusinessObject in gridView_BeginningEdit. Editing is
                    // always ended, but a save is sent only when the booking reports changes, so
                    // leaving a row without edits causes no save.
                    viewModel.EndEditingBusinessObject(buchung);
                    if (buchung?.HasChanges == true)
                    {
                        await viewModel.SaveBookingAsync(buchung);
                    }
                }
            }
        }

        private async void gridView_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var viewModel = (e.OwnerGridViewItemsControl as FrameworkElement)?.DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null)
            {
                var buchung = new Buchung();
                // NewObject is assigned before the await. An async void handler hands control back
                // to the grid at its first unfinished await, and the grid takes the new row from
                // e.NewObject at that point. InitNewBuchungAsync then fills in the same instance.
                e.NewObject = buchung;
                await viewModel.InitNewBuchungAsync(buchung);
            }
        }

        private void gridView_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            var viewModel = (this.gridView as FrameworkElement).DataContext as CollectiveCorrectionsViewModel;
            if (viewModel != null)
            {
                var buchung = (e.Row as FrameworkElement).DataContext as Buchung;
                if (buchung != null)
                {
                    // Marks the start of an edit for the view model; the matching end is in
                    // gridView_RowEditEnded.
                    viewModel.StartEditingBusinessObject(buchung);
                }
            }
        }
    }
}

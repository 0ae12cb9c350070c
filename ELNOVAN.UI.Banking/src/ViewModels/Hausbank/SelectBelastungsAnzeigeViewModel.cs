/*
 * Keeps a full copy of the debit advices and narrows the caller's collection to those matching the
 * search text. Typing search text triggers the property-changed handler, which rebuilds the shown
 * collection from the full copy. Adds and removes made by others on the shown collection are
 * mirrored into the full copy, so later searches still see them. A shared flag keeps the handler's
 * own rebuild from being mirrored back.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace ELNOVAN.UI.Banking.ViewModels.Hausbank
{
    /// <summary>
    /// Selectviewmodel for debit advice.
    /// </summary>
    public class SelectBelastungsAnzeigeViewModel
        : SelectBusinessObjectViewModelBase<DebitAdvice>
    {
        /// <summary>
        /// Master list of every debit advice; each search is filtered from here, never from the
        /// shown collection.
        /// </summary>
        private readonly ObservableCollection<DebitAdvice> unfilteredItemsSource;
        /// <summary>
        /// True only while the search handler clears and refills the shown collection.
        /// </summary>
        private bool isRefilling;

        /// <summary>
        /// Initializes a new Instance of <see cref="SelectBelastungsAnzeigeViewModel"/>.
        /// </summary>
        /// <param name="itemsSource">ItemSource</param>
        public SelectBelastungsAnzeigeViewModel(ObservableCollection<DebitAdvice> itemsSource)
        {
            ItemsSource = itemsSource;
            // The caller's collection itself is what gets filtered in place, so changes are
            // visible to whoever passed it in.
            ItemsSource.CollectionChanged += OnItemsSourceCollectionChanged;

            // Snapshot of the starting items; later edits reach it only through the
            // collection-changed handler.
            this.unfilteredItemsSource = new ObservableCollection<DebitAdvice>(itemsSource);

            this.Columns = new List<SelectBusinessObjectDialogColumn> {
                new SelectBusinessObjectDialogColumn("Code", BankingLocalization.DebitAdviceCode),
                new SelectBusinessObjectDialogColumn("Description", BankingLocalization.DebitAdviceDescription)
            };

            DialogTitle = BankingLocalization.DebitAdvice;

            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>Gets the unfiltered items source.</summary>
        /// <value>The unfiltered items source.</value>
        public ObservableCollection<DebitAdvice> UnfilteredItemsSource
        {
            get { return unfilteredItemsSource; }
        }

        /// <summary>
        /// Called when a property is changed on the current instance.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="propertyChangedEventArgs"><see cref="PropertyChangedEventArgs"/>.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.SearchText))
            {
                List<DebitAdvice> filteredDebitAdvice = unfilteredItemsSource.ToList().FindAll(delegate (DebitAdvice b) {
                    // Case-insensitive substring match on either the type text or the description,
                    // so "zins" matches a description "Zinsen".
                    return b.Type.ToString().ToLower().Contains(this.SearchText.ToLower()) || b.Description.ToLower().Contains(this.SearchText.ToLower());
                });

                // Without this guard, each Add below would be copied into the master list again,
                // duplicating entries on every search.
                isRefilling = true;
                ItemsSource.Clear();
                filteredDebitAdvice.ForEach(delegate (DebitAdvice i) {
                    ItemsSource.Add(i);
                });
                isRefilling = false;
            }
        }

        /// <summary>
        /// Called when the items source collection has changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="notifyCollectionChangedEventArgs"><see cref="NotifyCollectionChangedEventArgs"/>.</param>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (isRefilling)
            {
                return;
            }

            // Only Add and Remove are mirrored; Replace, Move and Reset leave the master list
            // unchanged.
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add)
            {
                notifyCollectionChangedEventArgs.NewItems.OfType<DebitAdvice>().ToList().ForEach(unfilteredItemsSource.Add);
            }
            else if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Remove)
            {
                // Remove deletes the first equal entry from the master list and does nothing if
                // none is found.
                notifyCollectionChangedEventArgs.OldItems.OfType<DebitAdvice>().ToList().ForEach(i => unfilteredItemsSource.Remove(i));
            }
        }
    }
}

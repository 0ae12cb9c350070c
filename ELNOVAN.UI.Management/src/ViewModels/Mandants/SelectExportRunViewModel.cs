/*
 * Drives a selection dialog over export runs that can be narrowed by search text. ItemsSource is
 * what the dialog shows, and unfilteredItemsSource keeps the collection passed in. A change of
 * SearchText rebuilds ItemsSource from the stored collection. Other adds and removes on
 * ItemsSource are copied into the stored collection, and the isFiltering flag keeps the rebuild
 * itself from being copied back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog;
using ELNOVAN.UI.Management.Localization;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    public class SelectExportRunViewModel : SelectBusinessObjectViewModelBase<ExportBuchungRun>
    {
        private readonly ObservableCollection<ExportBuchungRun> unfilteredItemsSource;
        private bool isFiltering;

        public SelectExportRunViewModel( ObservableCollection<ExportBuchungRun> itemsSource, string title )
        {
            this.CanEdit = false;
            this.ItemsSource = itemsSource;
            this.ItemsSource.CollectionChanged += OnItemsSourceCollectionChanged;
            // The unfiltered list is the collection the caller passed in; ItemsSource holds its own
            // copy of the items.
            this.unfilteredItemsSource = itemsSource;
            // Each column pairs an ExportBuchungRun property name with a localized header.
            this.Columns = new List<SelectBusinessObjectDialogColumn>
            {
                new SelectBusinessObjectDialogColumn( "ExportBuchungDate", ManagementLocalization.ExportDate ),
                new SelectBusinessObjectDialogColumn( "FromDate", ManagementLocalization.ExportDateFrom ),
                new SelectBusinessObjectDialogColumn( "ToDate", ManagementLocalization.ExportDateTo ),
                new SelectBusinessObjectDialogColumn( "ExportBuchungCount", ManagementLocalization.ExportBuchungCount )
            };
            this.DialogTitle = title;

            // Listening to its own PropertyChanged is how edits to SearchText trigger refiltering.
            this.PropertyChanged += OnPropertyChanged;
        }

        public ObservableCollection<ExportBuchungRun> UnfilteredItemsSource
        {
            get { return this.unfilteredItemsSource; }
        }

        private void OnPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs )
        {
            if ( propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName( () => this.SearchText ) )
            {
                // Keeps runs whose ExportBuchungDate text, lower-cased, contains the lower-cased
                // search text; an empty SearchText matches every run.
                List<ExportBuchungRun> filteredItems = this.unfilteredItemsSource.ToList().FindAll( b => b.ExportBuchungDate.ToString().ToLower().Contains( this.SearchText.ToLower() ) );
                // Set before touching ItemsSource so the Clear and Add events below are ignored by
                // the mirroring handler; the finally block resets it even if an add throws.
                this.isFiltering = true;
                try
                {
                    this.ItemsSource.Clear();
                    filteredItems.ForEach( i => this.ItemsSource.Add( i ) );
                }
                finally
                {
                    this.isFiltering = false;
                }
            }
        }

        private void OnItemsSourceCollectionChanged( object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs )
        {
            if ( this.isFiltering )
            {
                return;
            }
            // Only Add and Remove are mirrored; Replace, Move and Reset leave the stored
            // collection unchanged.
            if ( notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add )
            {
                // OfType drops any added item that is not an ExportBuchungRun.
                notifyCollectionChangedEventArgs.NewItems.OfType<ExportBuchungRun>().ToList().ForEach( this.unfilteredItemsSource.Add );
            }
            else if ( notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Remove )
            {
                // Remove takes out only the first equal item for each removed entry.
                notifyCollectionChangedEventArgs.OldItems.OfType<ExportBuchungRun>().ToList().ForEach( i => this.unfilteredItemsSource.Remove( i ) );
            }
        }
    }
}

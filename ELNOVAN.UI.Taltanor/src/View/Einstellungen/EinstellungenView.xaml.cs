/*
 * Keeps the VAT code mapping grid's group footers in step with the view model. While the view is
 * loaded, it listens to the MwstCodeZuordnungList collection and to each item's PropertyChanged.
 * It re-applies the footer row style selector when an item is added or when an item's
 * JalleroTwinMwst changes. Handlers added in OnLoaded are removed in OnUnloaded, and items added
 * or removed in between are wired or unwired as the collection reports them. A button in each
 * group footer adds a new mapping row that copies the Taltanor VAT fields of that group's first
 * item.
 */
using Telerik.Windows.Data;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Taltanor.ViewModels.Einstellungen;
using System.Collections.Specialized;
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Taltanor.View.Einstellungen
{
    public partial class EinstellungenView : UserControl
    {
        public EinstellungenView()
        {
            InitializeComponent();
            // DataContext is read inside the Loaded and Unloaded handlers rather than here, so the
            // view model observed is the one in place when the view is shown.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // This must remove exactly what OnLoaded added; otherwise a view loaded again would
            // hold two handlers per item and call ResetSelector twice for each change.
            EinstellungenViewModel viewModel = this.DataContext as EinstellungenViewModel;
            if (viewModel != null)
            {
                viewModel.MwstCodeZuordnungList.CollectionChanged -= MwstCodeZuordnungList_CollectionChanged;
                foreach (var item in viewModel.MwstCodeZuordnungList)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged -= OnMwstZuordnungPropertyChanged;
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            EinstellungenViewModel viewModel = this.DataContext as EinstellungenViewModel;
            if (viewModel != null)
            {
                viewModel.MwstCodeZuordnungList.CollectionChanged += MwstCodeZuordnungList_CollectionChanged;
                foreach (var item in viewModel.MwstCodeZuordnungList)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged += OnMwstZuordnungPropertyChanged;
                }
            }
        }

        private void MwstCodeZuordnungList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Each new item is hooked so that later JalleroTwinMwst edits also refresh the
            // footers; ResetSelector runs once per added item, for example twice for an Add
            // carrying two items.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (INotifyPropertyChanged item in e.NewItems)
                    {
                        item.PropertyChanged += OnMwstZuordnungPropertyChanged;
                        // bug telerik? repopulate groups
                        ResetSelector();
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
            {
                // OldItems is checked for null because the event arguments may carry none, in
                // which case no item is unwired here.
                if (e.OldItems != null)
                {
                    foreach (INotifyPropertyChanged item in e.OldItems)
                    {
                        item.PropertyChanged -= OnMwstZuordnungPropertyChanged;
                    }
                }
            }
        }

        private void OnMwstZuordnungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to JalleroTwinMwst refreshes the footers; other property changes leave
            // the grouping untouched.
            if (e.PropertyName == nameof(MwstCodeZuordnung.JalleroTwinMwst))
            {
                // bug telerik? repopulate groups
                ResetSelector();
            }
        }

        /// <summary>
        /// Assigning the same selector again would not count as a change, so it is cleared first;
        /// setting it to null and then restoring it makes the grid apply the selector again to the
        /// group footer rows.
        /// </summary>
        private void ResetSelector()
        {
            StyleSelector selector = mwstZuordnungGrid.GroupFooterRowStyleSelector;
            mwstZuordnungGrid.GroupFooterRowStyleSelector = null;
            mwstZuordnungGrid.GroupFooterRowStyleSelector = selector;
        }

        /// <summary>
        /// Handles the button placed in each group footer. Nothing is added if the view model, the
        /// enclosing footer row or an MwstCodeZuordnung in the group is missing, or if the group's
        /// last item has no JalleroTwinMwst.
        /// </summary>
        private void OnNewVatAssociationClick(object sender, RoutedEventArgs e)
        {
            EinstellungenViewModel viewModel = DataContext as EinstellungenViewModel;
            if (viewModel != null)
            {
                // get button group
                GridViewGroupFooterRow row = FindParent<GridViewGroupFooterRow>(sender as DependencyObject);
                if (row != null)
                {
                    // copy first item of group
                    IGroup group = row.Group;
                    if (group.ItemCount > 0)
                    {
                        MwstCodeZuordnung firstItem = group.Items.OfType<MwstCodeZuordnung>().FirstOrDefault();
                        // A non-null firstItem proves that the group holds at least one
                        // MwstCodeZuordnung, so LastOrDefault here also returns an item.
                        if (firstItem != null && group.Items.OfType<MwstCodeZuordnung>().LastOrDefault().JalleroTwinMwst != null)
                        {
                            // issue in combo affecting last group item, it is not possible to remove the classification code
                            MwstCodeZuordnung newItem = new MwstCodeZuordnung()
                            {
                                TaltanorMwst = firstItem.TaltanorMwst,
                                TaltanorMwstDescriptionDe = firstItem.TaltanorMwstDescriptionDe,
                                TaltanorMwstDescriptionFr = firstItem.TaltanorMwstDescriptionFr,
                                TaltanorMwstNetto = firstItem.TaltanorMwstNetto,
                                TaltanorMwstNr = firstItem.TaltanorMwstNr,
                                TaltanorMwstSatz = firstItem.TaltanorMwstSatz,
                                Sprache = firstItem.Sprache,
                            };
                            // JalleroTwinMwst is not copied from firstItem. Init runs before Add,
                            // so the item is set up before CollectionChanged attaches its handler.
                            newItem.Init();
                            // Adding the item raises CollectionChanged, which hooks the new item
                            // and calls ResetSelector so that the footers are rebuilt.
                            viewModel.MwstCodeZuordnungList.Add(newItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the nearest ancestor of type
        /// T, never child itself. It returns null once the root is passed without a match.
        /// </summary>
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we're looking for
            T parent = parentObject as T;
            if (parent != null)
                return parent;
            else
                return FindParent<T>(parentObject);
        }
    }
}

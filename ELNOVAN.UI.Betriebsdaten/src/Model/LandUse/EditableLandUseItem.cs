/*
 * Keeps an editable land-use entry's total area in step with its detail rows and saves the entry
 * whenever that total changes. The constructor hooks the detail collection and the item's own
 * PropertyChanged. Added rows get a Flaeche listener, and removal or reset detaches it and
 * recomputes the total. Each assignment to TotalLandUse passes through OnPropertyChanged, which
 * saves unless the shared suppressSave flag is set and then recomputes ShowDetails. Dispose
 * detaches the two handlers attached in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.LandUse;
using ELNOVAN.UI.Betriebsdaten.ViewModels.LandUse;

namespace ELNOVAN.UI.Betriebsdaten.Model.LandUse
{
    /// <summary>
    ///     LandUseItem instance where the user can change the data
    /// </summary>
    public class EditableLandUseItem : LandUseItemBase
    {
        #region Constructors

        public EditableLandUseItem(LandUseViewModel viewModel, string title, int elementCode, bool showDetails)
            : base(viewModel, title, elementCode, showDetails)
        {
            this.viewModel = viewModel;
            // Field initializers run before the base constructor, so the collection already exists
            // here, and every later row addition reaches the handler that attaches the row
            // listener.
            this.BodennutzungDetails.CollectionChanged += this.BodennutzungDetailsOnCollectionChanged;
            this.PropertyChanged += this.OnPropertyChanged;
        }

        #endregion

        #region Fields

        private readonly LandUseViewModel viewModel;

        private ObservableCollection<LandUseTableItem> bodennutzungDetails = new ObservableCollection<LandUseTableItem>();
        /// <summary>
        /// Mirrors the rows that currently carry a Flaeche listener, because a Reset event lists no
        /// old items to unsubscribe.
        /// </summary>
        private readonly List<LandUseTableItem> subscribedDetails = new List<LandUseTableItem>();
        private Bodennutzung bodennutzung;
        private string title;
        private int elementCode;
        private bool showDetails;
        private decimal totalLandUse;

        /// <summary>
        /// While true, a TotalLandUse change skips the automatic save; each code path that sets it
        /// resets it to false right after its own assignment.
        /// </summary>
        private bool suppressSave;

        #endregion

        #region Properties

        public Bodennutzung Bodennutzung
        {
            get
            {
                return this.bodennutzung;
            }

            set
            {
                this.Set(() => this.Bodennutzung, ref this.bodennutzung, value);
            }
        }

        public ObservableCollection<LandUseTableItem> BodennutzungDetails
        {
            get
            {
                return this.bodennutzungDetails;
            }
        }

        /// <summary>
        ///     True if not editable
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // Any detail row locks manual entry because the total is then derived from the
                // rows.
                bool lockedFromDetails = this.BodennutzungDetails.Any();
                return lockedFromDetails || this.viewModel.FarmdataLocked;
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            this.BodennutzungDetails.CollectionChanged -= this.BodennutzungDetailsOnCollectionChanged;
            this.PropertyChanged -= this.OnPropertyChanged;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Sums the Flaeche of all rows, for example rows of 2.5 and 1.5 give 4.0, and with no rows
        /// the total is left as it was.
        /// </summary>
        public void UpdateTotalLandUse(bool suppressSaving = false)
        {
            this.suppressSave = suppressSaving;

            if (this.BodennutzungDetails.Any())
            {
                this.TotalLandUse = this.BodennutzungDetails.Sum(b => b.Flaeche);
            }

            // Resetting here also clears a flag set earlier by any other code path, so the next
            // ordinary change saves again.
            this.suppressSave = false;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Handle <see cref="Bodennutzung" />propety change
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.Bodennutzung))
            {
                /* If the totalLandUse is not shown, it has to be set to the value of the bodennutzung.Flaeche.
                 */
                if (this.ShowDetails == false)
                {
                    this.suppressSave = true;
                    this.TotalLandUse = this.Bodennutzung.Flaeche;
                    this.suppressSave = false;
                }
            }
            else if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.TotalLandUse))
            {
                /* Automatically save the Bodennutzung if the TotalLandUse is changed
                 */
                if (!this.suppressSave)
                {
                    // Saves the whole item, not only the total.
                    new SaveLandUseCommand().Execute(this);
                }

                // Holds the value from before the recomputation, so the comparison below detects a
                // change.
                bool showDetailsChanged = this.ShowDetails;
                // Details become visible when rows exist or the total is zero, so clearing a
                // manual total to 0 reveals the detail table.
                this.ShowDetails = this.BodennutzungDetails.Any() || this.TotalLandUse == 0;

                if (showDetailsChanged != this.ShowDetails)
                {
                    /* Trick: Focus is lost only if showDetails change does not happen after someone else set the focus
                     */
                    this.IsFocused = false;
                    this.IsFocused = true;
                }
            }
        }

        /// <summary>
        ///     On Details Collection change Handle Propery Changed event handler
        /// </summary>
        private void BodennutzungDetailsOnCollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs eventArgs)
        {
            // Only additions with a non-null NewItems list subscribe rows; Replace and Move
            // actions change no subscriptions and only raise the IsReadOnly notification below.
            if (eventArgs.Action == NotifyCollectionChangedAction.Add && eventArgs.NewItems != null)
            {
                /* Add events to new bodennutzung items
                 */
                foreach (object item in eventArgs.NewItems)
                {
                    ((LandUseTableItem)item).PropertyChanged += this.OnLandUseTableItemPropertyChanged;
                    this.subscribedDetails.Add((LandUseTableItem)item);
                }
            }
            else if (eventArgs.Action == NotifyCollectionChangedAction.Remove
                     || eventArgs.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset from Clear carries no OldItems, so removed items are found by comparing
                // the subscribed items with the current rows.
                if (eventArgs.OldItems != null || eventArgs.Action == NotifyCollectionChangedAction.Reset)
                {
                    /* Remove events from removed items
                     */
                    foreach (LandUseTableItem item in this.subscribedDetails.Where(i => !this.BodennutzungDetails.Contains(i)).ToList())
                    {
                        // ToList above takes a snapshot, so removing from subscribedDetails inside
                        // the loop does not disturb the enumeration.
                        item.PropertyChanged -= this.OnLandUseTableItemPropertyChanged;
                        this.subscribedDetails.Remove(item);
                    }

                    /* Reset Detail TotalLandUse
                     */
                    this.UpdateTotalLandUse();

                    // UpdateTotalLandUse leaves the total unchanged when no rows remain, so it is
                    // set to 0 here, which saves the entry and shows the details.
                    if (this.BodennutzungDetails.Any() == false)
                    {
                        this.TotalLandUse = 0;
                    }
                }
            }

            /* Influenced by details/editable
             */
            this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.IsReadOnly));
        }

        private void OnLandUseTableItemPropertyChanged(
    object sender,
    PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only area changes affect the total; other row properties are ignored.
            if (propertyChangedEventArgs.PropertyName == "Flaeche")
            {
                /* Update if area is changed
                 */
                this.UpdateTotalLandUse();
            }
        }

        #endregion
    }
}

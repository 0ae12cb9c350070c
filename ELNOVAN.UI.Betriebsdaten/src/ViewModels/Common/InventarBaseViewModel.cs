using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Common
{
    /// <summary>
    /// BaseViewModel for Inventargegenstaende.
    /// </summary>
    public abstract class InventarBaseViewModel : BetriebsdatenViewModelBase
    {
        #region fields

        private Sachkonto selectedContraAccount;
        private string selectedContraAccountNr;
        private string contraAccountText;
        private Kostenkonto selectedCostUnit;
        private string selectedCostUnitNr;
        private string costUnitText;
        private bool dontUpdateRelatedObjects;

        private ObservableCollection<Sachkonto> allAccounts = new ObservableCollection<Sachkonto>();
        private readonly ObservableCollection<Kostenkonto> allCostUnits = new ObservableCollection<Kostenkonto>();
        #endregion

        #region ctors

        /// <summary>
        /// Initialises a new instance of class <see cref="InventarBaseViewModel"/>.
        /// </summary>
        /// <param name="betriebsdatenViewModel"></param>
        public InventarBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
        }
        #endregion

        /// <summary>
        /// Gets the Inventar entry.
        /// </summary>
        public abstract Inventar InventarEntry { get; set; }

        /// <summary>
        /// Gets a collection with all active Sachkonten.
        /// </summary>
        public ObservableCollection<Sachkonto> AllAccounts
        {
            get { return this.allAccounts; }
        }

        /// <summary>
        /// Gets all Kostenträger.
        /// </summary>
        public ObservableCollection<Kostenkonto> AllCostUnits
        {
            get { return this.allCostUnits; }
        }

        /// <summary>
        /// Gets or sets the selected contra account.
        /// </summary>
        public Sachkonto SelectedContraAccount
        {
            get { return this.selectedContraAccount; }
            set { this.Set(() => this.SelectedContraAccount, ref this.selectedContraAccount, value); }
        }

        /// <summary>
        /// Gets or sets the selected contra account number. This is the binding target!
        /// </summary>
        public string SelectedContraAccountNr
        {
            get { return this.selectedContraAccountNr; }
            set { this.Set(() => this.SelectedContraAccountNr, ref this.selectedContraAccountNr, value); }
        }

        /// <summary>
        /// Gets or sets the text for the contra account autocomplete text box.
        /// </summary>
        public string ContraAccountText
        {
            get { return this.contraAccountText; }
            set { this.Set(() => this.ContraAccountText, ref this.contraAccountText, value); }
        }

        /// <summary>
        /// Gets or sets the selected cost unit.
        /// </summary>
        public Kostenkonto SelectedCostUnit
        {
            get { return this.selectedCostUnit; }
            set { this.Set(() => this.SelectedCostUnit, ref this.selectedCostUnit, value); }
        }

        /// <summary>
        /// Gets or sets the number of the selected cost unit.
        /// </summary>
        public string SelectedCostUnitNr
        {
            get { return this.selectedCostUnitNr; }
            set { this.Set(() => this.SelectedCostUnitNr, ref this.selectedCostUnitNr, value); }
        }

        /// <summary>
        /// Gets whether or not monetary costs are to be displayed.
        /// </summary>
        public bool ShowCostUnit
        {
            // This has the same value as the base property and hides it. Bindings on this type
            // resolve to this one.
            get { return UI.Common.Cache.SecurityUserCache.Current.CurrentMandant.ShowCostUnit; }
        }

        /// <summary>
        /// Gets or sets the text for the cost unit autocomplete text box.
        /// </summary>
        public string CostUnitText
        {
            get { return this.costUnitText; }
            set { this.Set(() => this.CostUnitText, ref this.costUnitText, value); }
        }

        /// <summary>
        /// Disables updating related objects such as the contraAccount or costAccount when only
        /// the source object is changed. Must be set to true for e.g. selecting a different object.
        /// </summary>
        public bool DontUpdateRelatedObjects
        {
            get { return this.dontUpdateRelatedObjects; }
            set { this.Set(() => this.DontUpdateRelatedObjects, ref this.dontUpdateRelatedObjects, value); }
        }

        /// <summary>
        /// Activate view model and init data.
        /// </summary>
        public override void Activated()
        {
            base.Activated();
            // The lists are refilled from AccountsCache on each activation, so accounts that
            // became active or inactive show up when the view is entered again.
            this.AllAccounts.Clear();
            AccountsCache.AllActiveNominalAccounts.ForEach(n => this.AllAccounts.Add(n));
            this.AllCostUnits.Clear();
            AccountsCache.AllActiveCostUnits.ForEach(n => this.AllCostUnits.Add(n));
            // The handler is added on every activation and removed only in Deactivated. Activating
            // twice without deactivating in between would run each change twice.
            this.PropertyChanged += this.OnPropertyChanged;
        }
        /// <summary>
        /// Deactivate the view model and clean up will be done.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            this.PropertyChanged -= this.OnPropertyChanged;
        }

        /// <summary>
        /// Called when a property is changed, see <see cref="Set{T}(Expression{Func{T}}, ref T, T)"/>.
        /// If only the <code>ContraAccounts</code> property has changed the <code>SelectedContraAccountNr</code> of the
        /// entry is updated and vice versa.
        /// </summary>
        /// <param name="sender">The object which has been changed.</param>
        /// <param name="e">
        /// The event arguments, which contain the name of the
        /// property that has been changed.
        /// </param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == BindableBase.GetPropertyName(() => this.SelectedContraAccount)
                && this.SelectedContraAccount != null && this.InventarEntry != null)
            {
                // The entry stores only the account number. The selected object is a view-side
                // mirror of it.
                this.InventarEntry.Gegenkonto = this.SelectedContraAccount.KontoNr;
                if (!string.IsNullOrEmpty(this.SelectedContraAccount.DefaultKostenkontoNr))
                {
                    // The default cost unit is applied only while the selected account is still
                    // among the active nominal accounts.
                    if (AccountsCache.AllActiveNominalAccounts.Any(n => n.KontoNr == this.SelectedContraAccount.KontoNr))
                    {
                        // Find returns null when the default cost unit is not active, but the
                        // number is still set below. The view can then show a number with no
                        // matching object.
                        this.SelectedCostUnit = AccountsCache.AllActiveCostUnits.Find(v => v.KostenkontoNr == this.SelectedContraAccount.DefaultKostenkontoNr);

                        // The number is set separately because SelectedContraAccountNr and
                        // SelectedCostUnitNr are the binding targets for the autocomplete boxes.
                        this.SelectedCostUnitNr = this.SelectedContraAccount.DefaultKostenkontoNr;
                    }
                }
                else if (!this.DontUpdateRelatedObjects)
                {
                    this.SelectedCostUnit = null;
                    this.SelectedCostUnitNr = string.Empty;
                }
                // Once a contra account is chosen, its validation error is dropped and
                // ErrorsChanged is raised so the view removes the error marker.
                if (this.Errors.ContainsKey(BindableBase.GetPropertyName(() => this.SelectedContraAccount)) && this.SelectedContraAccount != null)
                {
                    this.Errors.Remove(BindableBase.GetPropertyName(() => this.SelectedContraAccount));
                    this.OnErrorsChanged(BindableBase.GetPropertyName(() => this.SelectedContraAccount));
                }
            }
            if (e.PropertyName == BindableBase.GetPropertyName(() => this.SelectedCostUnit)
                && this.InventarEntry != null)
            {
                // A null cost unit clears Kostenträger on the entry instead of leaving the old
                // value.
                this.InventarEntry.Kostenträger = this.SelectedCostUnit?.KontoNr;
            }

            // set the selected account and contraAccount using the account numbers, do not use
            // SetAccount method, as it will set again the account numbers, which are already correct
            if (e.PropertyName == BindableBase.GetPropertyName(() => this.InventarEntry)
                && this.InventarEntry != null)
            {
                // If the contra account has no default cost unit, this first assignment can clear
                // SelectedCostUnit. The following lines then restore the cost unit from the entry.
                this.SelectedContraAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == this.InventarEntry.Gegenkonto);

                // The Any check leaves the current selection alone when the entry's number is not
                // an active cost unit. SelectedCostUnitNr still takes the raw number at the next
                // step.
                if (AccountsCache.AllActiveCostUnits.Any(s => s.KontoNr == this.InventarEntry.Kostenträger))
                {
                    this.SelectedCostUnit = AccountsCache.AllActiveCostUnits.Find(s => s.KontoNr == this.InventarEntry.Kostenträger);
                }

                this.SelectedCostUnitNr = this.InventarEntry.Kostenträger;

                // With the flag set, assigning the same contra account again cannot clear the cost
                // unit that was just restored from the entry. That clearing happens only when the
                // account has no default cost unit and the flag is false.
                this.DontUpdateRelatedObjects = true;
                this.SelectedContraAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == this.InventarEntry.Gegenkonto);
                this.DontUpdateRelatedObjects = false;
                this.SelectedContraAccountNr = this.InventarEntry.Gegenkonto;

                // the selected accounts and cost unit above only mirror the entry's values,
                // so the changes they caused on the entry are reset
                this.InventarEntry?.ResetChanges();
            }

            // in this case set the selected account and contraaccount to empty
            if (e.PropertyName == BindableBase.GetPropertyName(() => this.InventarEntry)
                && this.InventarEntry == null)
            {
                // With no entry, the contra-account and cost-unit branches above skip their
                // writes, so clearing the selections here touches no entry.
                this.SelectedContraAccount = null;
                this.SelectedCostUnit = null;
                this.SelectedContraAccountNr = string.Empty;
                this.SelectedCostUnitNr = string.Empty;
            }
        }
    }
}

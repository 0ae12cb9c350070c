/*
 * Holds the account and cost unit choices for editing a delivery and copies what the user picks
 * onto the delivery entry, which stores only account numbers. Activation refills both lists from
 * the accounts cache and hooks the view model's own property changes, and deactivation unhooks
 * them. Each of the five slots has a selected object, a number and a text. Picking an object sets
 * the number, and setting a number writes it to its field on DeliveryEntry, which subclasses
 * supply.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery
{
    /// <summary>
    /// Base of the delivery edit screens: the accounts and cost units to choose from, and the three
    /// account slots of a delivery (to charge, in favour, for mediation) kept in step with the
    /// entry's account numbers.
    /// </summary>
    public abstract class DeliveryBaseViewModel : BetriebsdatenViewModelBase
    {
        #region fields

        /// <summary>
        /// Readonly and refilled in place on each activation, so bound controls keep the same
        /// collection.
        /// </summary>
        private readonly ObservableCollection<Sachkonto> allAccounts = new ObservableCollection<Sachkonto>();
        private readonly ObservableCollection<Kostenkonto> allCostUnits = new ObservableCollection<Kostenkonto>();

        /// <summary>
        /// Selected objects; only a non-null value drives the matching number field.
        /// </summary>
        private Sachkonto selectedAccountToCharge;
        private Sachkonto selectedAccountInFavor;
        private Sachkonto selectedAccountForMediation;
        private Kostenkonto selectedCostUnitToCharge;
        private Kostenkonto selectedCostUnitInFavor;
        /// <summary>
        /// Numbers written onto DeliveryEntry; they can also be set directly, which writes the
        /// entry without changing the selected object.
        /// </summary>
        private string selectedAccountNrToCharge;
        private string selectedAccountNrInFavor;
        private string selectedAccountNrForMediation;
        private string selectedCostUnitNrToCharge;
        private string selectedCostUnitNrInFavor;
        /// <summary>
        /// These texts are neither read nor written by OnPropertyChanged.
        /// </summary>
        private string accountTextToCharge;
        private string accountTextInFavor;
        private string accountTextForMediation;
        private string costUnitTextToCharge;
        private string costUnitTextInFavor;

        #endregion

        #region ctors

        protected DeliveryBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the delivery being edited.
        /// </summary>
        public abstract Lieferung DeliveryEntry { get; set; }

        public ObservableCollection<Sachkonto> AllAccounts => this.allAccounts;

        public ObservableCollection<Kostenkonto> AllCostUnits => this.allCostUnits;

        public Sachkonto SelectedAccountToCharge
        {
            get => this.selectedAccountToCharge;
            set => this.Set(() => this.SelectedAccountToCharge, ref this.selectedAccountToCharge, value);
        }

        public Sachkonto SelectedAccountInFavor
        {
            get => this.selectedAccountInFavor;
            set => this.Set(() => this.SelectedAccountInFavor, ref this.selectedAccountInFavor, value);
        }

        public Sachkonto SelectedAccountForMediation
        {
            get => this.selectedAccountForMediation;
            set => this.Set(() => this.SelectedAccountForMediation, ref this.selectedAccountForMediation, value);
        }

        public Kostenkonto SelectedCostUnitToCharge
        {
            get => this.selectedCostUnitToCharge;
            set => this.Set(() => this.SelectedCostUnitToCharge, ref this.selectedCostUnitToCharge, value);
        }

        public Kostenkonto SelectedCostUnitInFavor
        {
            get => this.selectedCostUnitInFavor;
            set => this.Set(() => this.SelectedCostUnitInFavor, ref this.selectedCostUnitInFavor, value);
        }

        public string SelectedAccountNrToCharge
        {
            get => this.selectedAccountNrToCharge;
            set => this.Set(() => this.SelectedAccountNrToCharge, ref this.selectedAccountNrToCharge, value);
        }

        public string SelectedAccountNrInFavor
        {
            get => this.selectedAccountNrInFavor;
            set => this.Set(() => this.SelectedAccountNrInFavor, ref this.selectedAccountNrInFavor, value);
        }

        public string SelectedAccountNrForMediation
        {
            get => this.selectedAccountNrForMediation;
            set => this.Set(() => this.SelectedAccountNrForMediation, ref this.selectedAccountNrForMediation, value);
        }

        public string SelectedCostUnitNrToCharge
        {
            get => this.selectedCostUnitNrToCharge;
            set => this.Set(() => this.SelectedCostUnitNrToCharge, ref this.selectedCostUnitNrToCharge, value);
        }

        public string SelectedCostUnitNrInFavor
        {
            get => this.selectedCostUnitNrInFavor;
            set => this.Set(() => this.SelectedCostUnitNrInFavor, ref this.selectedCostUnitNrInFavor, value);
        }

        public string AccountTextToCharge
        {
            get => this.accountTextToCharge;
            set => this.Set(() => this.AccountTextToCharge, ref this.accountTextToCharge, value);
        }

        public string AccountTextInFavor
        {
            get => this.accountTextInFavor;
            set => this.Set(() => this.AccountTextInFavor, ref this.accountTextInFavor, value);
        }

        public string AccountTextForMediation
        {
            get => this.accountTextForMediation;
            set => this.Set(() => this.AccountTextForMediation, ref this.accountTextForMediation, value);
        }

        public string CostUnitTextToCharge
        {
            get => this.costUnitTextToCharge;
            set => this.Set(() => this.CostUnitTextToCharge, ref this.costUnitTextToCharge, value);
        }

        public string CostUnitTextInFavor
        {
            get => this.costUnitTextInFavor;
            set => this.Set(() => this.CostUnitTextInFavor, ref this.costUnitTextInFavor, value);
        }

        #endregion

        #region methods

        /// <summary>
        /// Refills the account and cost unit lists from the cache and starts mirroring the
        /// selections onto the entry.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            // The lists are copied from the accounts cache as it stands; this method does not load
            // the cache.
            this.AllAccounts.Clear();
            AccountsCache.AllActiveNominalAccounts.ForEach(this.AllAccounts.Add);
            this.AllCostUnits.Clear();
            AccountsCache.AllActiveCostUnits.ForEach(this.AllCostUnits.Add);

            // Hooked after the lists are filled; Deactivated removes it, so repeated activation
            // does not add it twice.
            this.PropertyChanged += this.OnPropertyChanged;
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Once unhooked, selections and numbers no longer reach DeliveryEntry.
            this.PropertyChanged -= this.OnPropertyChanged;
        }

        /// <summary>
        /// The entry stores account numbers only: each number field is written onto the entry, and
        /// choosing an account or cost unit sets its number field. A selection that finds nothing
        /// (null) leaves the number, and so the stored value, as it is.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Example: picking the account with KontoNr "4000" as the account to charge sets
            // SelectedAccountNrToCharge to "4000". That change re-enters this handler, which then
            // writes "4000" to DeliveryEntry.Konto1 below.
            if (e.PropertyName == nameof(this.SelectedAccountToCharge) && this.SelectedAccountToCharge != null)
            {
                this.SelectedAccountNrToCharge = this.SelectedAccountToCharge.KontoNr;
            }
            else if (e.PropertyName == nameof(this.SelectedAccountInFavor) && this.SelectedAccountInFavor != null)
            {
                this.SelectedAccountNrInFavor = this.SelectedAccountInFavor.KontoNr;
            }
            else if (e.PropertyName == nameof(this.SelectedAccountForMediation) && this.SelectedAccountForMediation != null)
            {
                this.SelectedAccountNrForMediation = this.SelectedAccountForMediation.KontoNr;
            }
            else if (e.PropertyName == nameof(this.SelectedCostUnitToCharge) && this.SelectedCostUnitToCharge != null)
            {
                this.SelectedCostUnitNrToCharge = this.SelectedCostUnitToCharge.KontoNr;
            }
            else if (e.PropertyName == nameof(this.SelectedCostUnitInFavor) && this.SelectedCostUnitInFavor != null)
            {
                this.SelectedCostUnitNrInFavor = this.SelectedCostUnitInFavor.KontoNr;
            }

            // Without an entry the numbers stay on the view model only; the selections above are
            // still turned into numbers first.
            if (this.DeliveryEntry == null)
            {
                return;
            }

            // Mapping: to charge goes to Konto1 and Kostenkonto1, in favour to Konto2 and
            // Kostenkonto2, and mediation to VermittlungsKonto; a number set to null is written as
            // null.
            if (e.PropertyName == nameof(this.SelectedAccountNrToCharge))
            {
                this.DeliveryEntry.Konto1 = this.SelectedAccountNrToCharge;
            }
            else if (e.PropertyName == nameof(this.SelectedAccountNrInFavor))
            {
                this.DeliveryEntry.Konto2 = this.SelectedAccountNrInFavor;
            }
            else if (e.PropertyName == nameof(this.SelectedAccountNrForMediation))
            {
                this.DeliveryEntry.VermittlungsKonto = this.SelectedAccountNrForMediation;
            }
            else if (e.PropertyName == nameof(this.SelectedCostUnitNrToCharge))
            {
                this.DeliveryEntry.Kostenkonto1 = this.SelectedCostUnitNrToCharge;
            }
            else if (e.PropertyName == nameof(this.SelectedCostUnitNrInFavor))
            {
                this.DeliveryEntry.Kostenkonto2 = this.SelectedCostUnitNrInFavor;
            }
        }

        #endregion
    }
}

using ELNOVAN.Common;
using ELNOVAN.CP.Accounting;
using ELNOVAN.UI.Cashbook.Commands.CostUnit;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ELNOVAN.UI.Cashbook.ViewModels.CostUnit
{
    /// <summary>
    /// ViewModel for the list of cost units in the cashbook.
    /// </summary>
    public class CostUnitListViewModel : BaseViewModel
    {
        private CashbookViewModel parentViewModel;
        private bool isBusy;
        private readonly ObservableCollection<Kostenkonto> allCostUnits = new ObservableCollection<Kostenkonto>();
        private bool confirmedSubaccounts;

        /// <summary>
        /// Constructor for <see cref="CostUnitListViewModel"/>.
        /// </summary>
        /// <param name="parentViewModel">Parent viewmodel.</param>
        public CostUnitListViewModel(CashbookViewModel parentViewModel)
        {
            this.ParentViewModel = parentViewModel;
        }

        /// <summary>
        /// Gets all cost units.
        /// </summary>
        public ObservableCollection<Kostenkonto> AllCostUnits
        {
            get
            {
                return allCostUnits;
            }
        }

        /// <summary>
        /// Gets whether some background processing is running.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                this.Set(() => this.IsBusy, ref this.isBusy, value);
            }
        }

        /// <summary>
        /// Gets the parent viewmodel.
        /// </summary>
        public CashbookViewModel ParentViewModel
        {
            get
            {
                return this.parentViewModel;
            }
            private set
            {
                this.Set(() => this.ParentViewModel, ref this.parentViewModel, value);
            }
        }

        #region BaseViewModel members

        public override void Activated()
        {
            base.Activated();

            //
            // Loads all cost units.
            //
            this.LoadAllCostUnits();

            //
            // Toolbar entries
            //
            parentViewModel.Menu.Clear();
            // The menu is cleared first so the toolbar only ever shows this view's entries.
            parentViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.Save, new SaveCostUnitListCommand(this)) { Tag = CommonLocalization.Save });
        }

        public override void Deactivated()
        {
            base.Deactivated();

            // Without detaching, units still held elsewhere would keep calling this viewmodel
            // after the view is gone.
            this.AllCostUnits.ForEach(n => n.PropertyChanged -= this.NominalAccount_PropertyChanged);
        }

        #endregion //BaseViewModel members

        #region Methods

        /// <summary>
        /// Loads all cost units of the current mandate.
        /// </summary>
        internal void LoadAllCostUnits()
        {
            this.IsBusy = true;

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                // Runs on a worker thread; the service call must not touch UI-bound objects here.
                var accounting = new ELNOVAN.CP.Accounting.Accounting();
                args.Result = accounting.GetCostUnits(SecurityUserCache.Current.CurrentMandantID, false);
            };

            // Runs back on the UI thread, which is why AllCostUnits can be changed here.
            worker.RunWorkerCompleted += (sender, args) =>
            {
                // The worker result is only accepted as List<Kostenkonto>; any other type leaves
                // the list untouched but still ends the busy state.
                var allCostUnits = args.Error == null ? args.Result as List<Kostenkonto> : null;
                if (allCostUnits != null)
                {
                    // Clearing only on a non-null result keeps the current list if loading yields
                    // nothing usable.
                    this.AllCostUnits.Clear();
                    // Handlers are attached before the items are added, and Deactivated detaches
                    // them again, so units that leave this view stop raising dialogs.
                    allCostUnits.ForEach(n => n.PropertyChanged += this.NominalAccount_PropertyChanged);
                    allCostUnits.ForEach(n => this.AllCostUnits.Add(n));
                }

                this.IsBusy = false;
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Is invoked when a property of a cost unit changes.
        /// </summary>
        /// <param name="sender">The <see cref="Kostenkonto"/> that is affected.</param>
        /// <param name="e">Arguments containing which property of what object has been changed.</param>
        private void NominalAccount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Reacts to changes of the active flag of cost units whose number has at most
            //three characters. After confirmation the new state is applied to all sub cost units.
            if (e.PropertyName == nameof(Kostenkonto.Aktiv) && !confirmedSubaccounts)
            {
                Kostenkonto acc = sender as Kostenkonto;
                // Only numbers of three characters or fewer count as top-level units; longer ones
                // are treated as sub-units and change alone.
                if (acc != null && acc.KostenkontoNr.Length <= 3)
                {
                    bool confirm = false;
                    if (acc.Aktiv)
                    {
                        confirm = DialogService.Current.Confirm(string.Format(CashbookLocalization.DialogActivateSubAccounts, acc.KostenkontoNr), CashbookLocalization.DialogActivateSubAccountsTitle, CommonLocalization.Yes, CommonLocalization.No);
                    }
                    else
                    {
                        confirm = DialogService.Current.Confirm(string.Format(CashbookLocalization.DialogDeactivateSubAccounts, acc.KostenkontoNr), CashbookLocalization.DialogDeactivateSubAccountsTitle, CommonLocalization.Yes, CommonLocalization.No);
                    }

                    if (confirm)
                    {
                        // Set before the cascade so that each Aktiv change on a sub-unit does not
                        // re-enter this handler and open another dialog; reset right after so
                        // later user edits are checked again.
                        confirmedSubaccounts = true;
                        // Prefix match on the number: for unit "12" this sets "12", "120" and
                        // "12A" alike, including the unit itself, which changes nothing as it
                        // already holds the new state.
                        this.AllCostUnits.Where(s => s.KostenkontoNr.StartsWith(acc.KostenkontoNr)).ForEach(s => s.Aktiv = acc.Aktiv);
                        confirmedSubaccounts = false;
                    }
                }
            }
        }

        #endregion //Methods
    }
}

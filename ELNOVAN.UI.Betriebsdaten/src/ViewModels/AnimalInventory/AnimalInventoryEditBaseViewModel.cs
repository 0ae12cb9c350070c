/*
 * Edits a single animal inventory entry. Activated fills the animal type and price-per-unit lists,
 * creates the cancel and guide-price commands, builds the menu and subscribes to its own events,
 * the entry's events and the current mandant; Deactivated removes most of these subscriptions
 * again. Choosing an animal type or unit writes through to the entry and pulls in the contra
 * account, cost unit, weight and a guide price. Edits to count, unit, price or amount then keep
 * amount and price consistent through TierBetragBerechnen and TierPreisBerechnen, which share the
 * calculateBetrag flag so that the two do not trigger each other in a loop.
 */
namespace ELNOVAN.UI.Betriebsdaten.ViewModels.AnimalInventory
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using ELNOVAN.Common;
    using ELNOVAN.Common.Betriebsdaten;
    using ELNOVAN.Common.Betriebsdaten.Model.AnimalInventory;
    using ELNOVAN.UI.Betriebsdaten.Commands;
    using ELNOVAN.UI.Betriebsdaten.Commands.AnimalInventory;
    using ELNOVAN.UI.Betriebsdaten.Common;
    using ELNOVAN.UI.Betriebsdaten.Localization;
    using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
    using ELNOVAN.UI.Common;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.Localization;
    using ELNOVAN.UI.Common.ViewModels;

    public class AnimalInventoryEditBaseViewModel : InventarBaseViewModel
    {
        #region Private Fields

        private AtTierart selectedAnimalType;

        private PricePerUnitTypeItem selectedPricePerUnitType;

        private bool isBelegnummerFocused;

        /// <summary>
        /// Copied from the overview view model on activation; while true it also makes
        /// FarmdataLocked report true.
        /// </summary>
        private bool isAnimalInventoryFromDaldaRia;

        private Inventar inventarEntry;

        private ICommand saveCommand;

        private ICommand cancelCommand;

        private ICommand selectRichtpreisCommand;

        private readonly ObservableCollection<PricePerUnitTypeItem> pricePerUnitTypes = new ObservableCollection<PricePerUnitTypeItem>();

        private readonly ObservableCollection<AtTierart> animalTypes = new ObservableCollection<AtTierart>();

        /// <summary>
        /// Cleared only while TierPreisBerechnen runs after an amount edit, so the Preis change it
        /// causes does not feed back into TierBetragBerechnen and overwrite the amount the user
        /// typed.
        /// </summary>
        private bool calculateBetrag = true;

        /// <summary>
        /// When false, the next animal type selection leaves Buchungstext untouched; the handler
        /// then sets it back to true, so it suppresses exactly one update.
        /// </summary>
        private bool updateDescription = true;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Only SaveCommand exists after construction; CancelCommand and SelectRichtpreisCommand
        /// stay null until Activated runs.
        /// </summary>
        public AnimalInventoryEditBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
            this.SaveCommand = new SaveAnimalInventarCommand(this);
        }

        #endregion

        #region Public Properties

        public bool IsBelegnummerFocused
        {
            get => this.isBelegnummerFocused;
            set => this.Set(() => this.IsBelegnummerFocused, ref this.isBelegnummerFocused, value);
        }

        public override Inventar InventarEntry
        {
            get => this.inventarEntry;
            set => this.Set(() => this.InventarEntry, ref this.inventarEntry, value);
        }

        public ObservableCollection<AtTierart> AnimalTypes => this.animalTypes;

        public AtTierart SelectedAnimalType
        {
            get => this.selectedAnimalType;
            set => this.Set(() => this.SelectedAnimalType, ref this.selectedAnimalType, value);
        }

        public ObservableCollection<PricePerUnitTypeItem> PricePerUnitTypes => this.pricePerUnitTypes;

        public PricePerUnitTypeItem SelectedPricePerUnitType
        {
            get => this.selectedPricePerUnitType;
            set => this.Set(() => this.SelectedPricePerUnitType, ref this.selectedPricePerUnitType, value);
        }

        /// <summary>
        /// A DaldaRia-sourced inventory locks the farm data even when the base lock is off;
        /// OnPropertyChanged re-raises this property whenever IsAnimalInventoryFromDaldaRia
        /// changes.
        /// </summary>
        public override bool FarmdataLocked => base.FarmdataLocked || this.IsAnimalInventoryFromDaldaRia;

        public bool IsAnimalInventoryFromDaldaRia
        {
            get => this.isAnimalInventoryFromDaldaRia;
            set => base.Set(ref this.isAnimalInventoryFromDaldaRia, value);
        }

        public bool UpdateDescription
        {
            get => this.updateDescription;
            set => base.Set(ref this.updateDescription, value);
        }

        public ICommand SaveCommand
        {
            get => this.saveCommand;
            private set => this.Set(() => this.SaveCommand, ref this.saveCommand, value);
        }

        public ICommand CancelCommand
        {
            get => this.cancelCommand;
            private set => this.Set(() => this.CancelCommand, ref this.cancelCommand, value);
        }

        public ICommand SelectRichtpreisCommand
        {
            get => this.selectRichtpreisCommand;
            private set => this.Set(() => this.SelectRichtpreisCommand, ref this.selectRichtpreisCommand, value);
        }

        #endregion

        #region Public Methods

        public override void Activated()
        {
            base.Activated();

            this.IsAnimalInventoryFromDaldaRia = this.BetriebsdatenViewModel.AnimalInventoryOverviewViewModel.IsAnimalInventoryFromDaldaRia;
            // Raised here so bindings re-read ShowCostUnit for the mandant that is current at
            // activation.
            this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowCostUnit));

            // prepare data for comboboxes
            this.PricePerUnitTypes.Clear();
            // Unit types depend on the user's language and current year; the list is cleared first
            // so repeated activations do not add duplicates.
            AnimalHelper.GetAnimalUnitTypes(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear)
                .ForEach(this.PricePerUnitTypes.Add);

            this.AnimalTypes.Clear();
            // Animal types are additionally restricted by the account number of the account
            // selected in the overview.
            AnimalHelper.GetAnimalTypes(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear, this.BetriebsdatenViewModel.AnimalInventoryOverviewViewModel.Account.KontoNr)
                .ForEach(this.AnimalTypes.Add);

            // Discards every unsaved edit on the entry and returns to the overview; with no entry
            // the command does nothing, not even navigate.
            this.CancelCommand = new RelayCommand(
                p =>
                {
                    if (this.InventarEntry != null)
                    {
                        this.InventarEntry.UndoAllChanges();
                        this.InventarEntry.ResetChanges();
                        new SwitchBetriebsdatenViewCommand(this.BetriebsdatenViewModel, BetriebsdatenViewType.AnimalInventoryOverview).Execute(null);
                    }
                });

            this.SelectRichtpreisCommand = new RelayCommand(p => this.RichtpreisAuswahl());

            // Must run after the commands above are created, because the menu entries capture the
            // command instances at this point.
            this.InitMenu();

            this.PropertyChanging += this.OnPropertyChanging;
            this.PropertyChanged += this.OnPropertyChanged;

            // The entry may already be set before activation, so its handler is attached here;
            // later replacements are handled by OnPropertyChanging and OnPropertyChanged.
            if (this.InventarEntry != null)
            {
                this.InventarEntry.PropertyChanged += this.InventarEntry_PropertyChanged;
            }

            // Subscribes to the mandant object current at this moment; Deactivated unsubscribes
            // from whatever CurrentMandant is at that time.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += this.OnCurrentMandantPropertyChanged;
        }

        public override void Deactivated()
        {
            base.Deactivated();

            this.BetriebsdatenViewModel.Menu.Clear();
            this.PropertyChanged -= this.OnPropertyChanged;

            if (this.InventarEntry != null)
            {
                this.InventarEntry.PropertyChanged -= this.InventarEntry_PropertyChanged;
            }

            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= this.OnCurrentMandantPropertyChanged;
        }

        /// <summary>
        /// Writes the guide price for the current year, animal category and unit into Preis; a
        /// missing category or unit is looked up as 0, and a failed lookup sets Preis to null.
        /// </summary>
        protected void SetRichtpreis()
        {
            int kategorie = this.InventarEntry.Tierkategorie ?? 0;
            int einheit = this.InventarEntry.Einheit ?? 0;
            decimal? preis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear, kategorie, einheit, PriceIndicationHelper.IndicationType.Preis);

            if (this.InventarEntry != null)
            {
                this.InventarEntry.Preis = preis;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs before InventarEntry is replaced and detaches the handler from the old entry;
        /// OnPropertyChanged attaches it to the new one.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if ((e.PropertyName == BindableBase.GetPropertyName(() => this.InventarEntry)) &&
                (this.InventarEntry != null))
            {
                this.InventarEntry.PropertyChanged -= this.InventarEntry_PropertyChanged;
            }
        }

        /// <summary>
        /// Keeps amount and price in step: when count, unit or price change and all three are
        /// positive, the amount is recomputed; a positive amount edit instead derives the price.
        /// Both paths then refresh IsRichtpreis.
        /// </summary>
        private void InventarEntry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Anzahl" || e.PropertyName == "Einheit" || e.PropertyName == "Preis")
            {
                if (this.InventarEntry != null && this.InventarEntry.Anzahl > 0 && this.inventarEntry.Einheit > 0 && this.InventarEntry.Preis > 0)
                {
                    this.TierBetragBerechnen(this.InventarEntry);
                    this.SetIsRichtpreis(this.InventarEntry);
                }
            }

            if (e.PropertyName == "Betrag" && this.InventarEntry != null)
            {
                if (this.InventarEntry.Betrag > 0)
                {
                    // Without this, setting Preis inside TierPreisBerechnen would re-enter this
                    // handler and recompute Betrag from the new price.
                    this.calculateBetrag = false;
                    this.TierPreisBerechnen(this.InventarEntry);
                    this.SetIsRichtpreis(this.InventarEntry);
                    this.calculateBetrag = true;
                }
            }
        }

        /// <summary>
        /// async void event handler: code after an await runs later, so other property changes can
        /// be processed before the cache loads finish.
        /// </summary>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.InventarEntry))
            {
                if (this.InventarEntry != null)
                {
                    this.InventarEntry.PropertyChanged += this.InventarEntry_PropertyChanged;
                }

                // The contra account is read from the cache as it stands, whereas the cost unit
                // path loads its cache first.
                this.UpdateGegenkontoFromEntity();
                await this.UpdateCostUnitFromEntity();
            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedPricePerUnitType))
            {
                if (this.InventarEntry != null)
                {
                    // A cleared selection sets Einheit to null.
                    this.InventarEntry.Einheit = this.SelectedPricePerUnitType?.Id;
                }
            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedAnimalType) &&
                this.InventarEntry != null)
            {
                this.InventarEntry.Tierkategorie = this.SelectedAnimalType?.Code;

                if (this.UpdateDescription)
                {
                    // Overwrites the booking text with the animal type's name unless one update
                    // was suppressed through UpdateDescription.
                    this.InventarEntry.Buchungstext = this.SelectedAnimalType?.Bezeichnung;
                }

                this.UpdateDescription = true;

                // Both caches are loaded before searching, so the lookups below see the active
                // accounts and cost units.
                await CacheHelper.LoadAllActiveNominalAccountsAsync();
                await CacheHelper.LoadAllActiveCostUnitsAsync();

                Sachkonto contraAccount = AccountsCache.AllActiveNominalAccounts.Find(n => n.SachkontoNr == this.SelectedAnimalType?.Gegenkonto);
                this.SelectedContraAccount = contraAccount;

                if (SecurityUserCache.Current.CurrentMandant?.ShowCostUnit ?? false)
                {
                    await CacheHelper.LoadAllActiveCostUnitsAsync();

                    Kostenkonto costUnit = AccountsCache.AllActiveCostUnits.Find(c => c.KostenkontoNr == this.SelectedAnimalType?.KstTraeger);
                    this.SelectedCostUnit = costUnit;
                }

                // Weight is copied from the animal type's default weight, or cleared when the type
                // has none.
                this.InventarEntry.Gewicht = this.SelectedAnimalType?.Gewicht != null
                                                 ? this.SelectedAnimalType.Gewicht.Value
                                                 : (decimal?)null;

                // A guide price is filled in only when no price is set or it is 0, so a price
                // already entered is kept.
                if (this.InventarEntry.Preis == null || this.InventarEntry.Preis == 0)
                {
                    this.SetRichtpreis();
                }
            }

            if (propertyChangedEventArgs.PropertyName == "IsAnimalInventoryFromDaldaRia")
            {
                this.OnPropertyChanged("FarmdataLocked");
            }
        }

        /// <summary>
        /// Selects the cost unit matching the entry's Kostenträger, only when the current mandant
        /// shows cost units; a missing mandant counts as not showing them.
        /// </summary>
        private async Task UpdateCostUnitFromEntity()
        {
            if (SecurityUserCache.Current.CurrentMandant?.ShowCostUnit ?? false)
            {
                await CacheHelper.LoadAllActiveCostUnitsAsync();

                Kostenkonto costUnit = AccountsCache.AllActiveCostUnits.Find(c => c.KostenkontoNr == this.InventarEntry?.Kostenträger);
                this.SelectedCostUnit = costUnit;
            }
        }

        /// <summary>
        /// Selects the nominal account whose number equals the entry's Gegenkonto, using the cached
        /// active accounts.
        /// </summary>
        private void UpdateGegenkontoFromEntity()
        {
            Sachkonto contraAccount = AccountsCache.AllActiveNominalAccounts.Find(n => n.SachkontoNr == this.InventarEntry?.Gegenkonto);
            this.SelectedContraAccount = contraAccount;
        }

        /// <summary>
        /// Save is bound to Ctrl+S and Cancel to Esc; both reuse the command instances created
        /// earlier.
        /// </summary>
        private void InitMenu()
        {
            this.AddMenuEntry(
                new MenuViewModel(BetriebsdatenLocalization.Save, this.SaveCommand, "Ctrl+S", false, false, false)
                    {
                        Tag = CommonLocalization.Save
                    },
                false);

            this.AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Cancel, this.CancelCommand, "Esc"), true);
        }

        /// <summary>
        /// Always re-raises ShowCostUnit; when the mandant's ShowCostUnit itself changes, unsaved
        /// edits on the entry are discarded and its change tracking reset.
        /// </summary>
        private void OnCurrentMandantPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowCostUnit));

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.ShowCostUnit))
            {
                if (this.InventarEntry != null)
                {
                    this.InventarEntry.UndoAllChanges();
                    this.InventarEntry.ResetChanges();
                }
            }
        }

        /// <summary>
        /// Derives Preis from Betrag. Null or non-positive inputs count as 0 because comparisons on
        /// a null nullable are false. Betrag is rounded to 2 decimals and written back; Anzahl is
        /// rounded to whole animals but not written back. If Einheit or Betrag is not positive,
        /// Preis is left as it was.
        /// </summary>
        public void TierPreisBerechnen(Inventar objInventoryEntry)
        {
            decimal betrag = 0;
            decimal anzahl = 0;
            decimal gewicht = 0;
            decimal preis = 0;

            if (objInventoryEntry.Betrag > 0)
            {
                betrag = Math.Round(objInventoryEntry.Betrag.Value, 2);
                objInventoryEntry.Betrag = betrag;
            }

            if (objInventoryEntry.Anzahl > 0)
            {
                anzahl = Math.Round(objInventoryEntry.Anzahl.Value, 0);
            }

            if (objInventoryEntry.Gewicht > 0)
            {
                gewicht = Math.Round(objInventoryEntry.Gewicht.Value, 2);
            }

            if (objInventoryEntry.Preis > 0)
            {
                preis = Math.Round(objInventoryEntry.Preis.Value, 2);
            }

            if (objInventoryEntry.Einheit > 0 && objInventoryEntry.Betrag > 0)
            {
                // Unit 20 prices per animal: Betrag 1000 with Anzahl 4 gives Preis 250.00; with no
                // count but an existing price, the whole amount becomes the price.
                if (objInventoryEntry.Einheit == 20)
                {
                    if (!anzahl.Equals(0))
                    {
                        objInventoryEntry.Preis = Math.Round(betrag / anzahl, 2);
                        objInventoryEntry.IsRichtpreis = false;
                    }
                    else if (!preis.Equals(0))
                    {
                        objInventoryEntry.Preis = betrag;
                        objInventoryEntry.IsRichtpreis = false;
                    }
                }
                else
                {
                    // Other units price per weight and animal: Betrag 1200, Anzahl 4, Gewicht 150
                    // gives 1200 / 4 / 150 = 2.00; without a count the amount is divided by weight
                    // alone.
                    if (!gewicht.Equals(0))
                    {
                        if (!anzahl.Equals(0))
                        {
                            objInventoryEntry.Preis = Math.Round(betrag / anzahl / gewicht, 2);
                        }
                        else
                        {
                            objInventoryEntry.Preis = Math.Round(betrag / gewicht, 2);
                        }

                        objInventoryEntry.IsRichtpreis = false;
                    }
                    else if (!anzahl.Equals(0))
                    {
                        objInventoryEntry.Preis = Math.Round(betrag / anzahl, 2);
                        objInventoryEntry.IsRichtpreis = false;
                    }
                    else if (!preis.Equals(0))
                    {
                        objInventoryEntry.Preis = Math.Round(betrag, 2);
                        objInventoryEntry.IsRichtpreis = false;
                    }
                }
            }
        }

        /// <summary>
        /// Computes Betrag from count, price and, for units other than 20, weight. It runs only
        /// when unit, count and price are positive and calculateBetrag is set. Count is rounded to
        /// whole animals, weight and price to 2 decimals, and all are written back. Math.Round uses
        /// banker's rounding, so a count of 2.5 becomes 2.
        /// </summary>
        public void TierBetragBerechnen(Inventar objInventoryEntry)
        {
            if (objInventoryEntry.Einheit > 0 && objInventoryEntry.Anzahl > 0 && objInventoryEntry.Preis > 0 && this.calculateBetrag)
            {
                decimal betrag = 0;
                decimal anzahl = 0;
                decimal gewicht = 0;
                decimal preis = 0;

                if (objInventoryEntry.Betrag > 0)
                {
                    betrag = Math.Round(objInventoryEntry.Betrag.Value, 2);
                }

                if (objInventoryEntry.Anzahl > 0)
                {
                    anzahl = Math.Round(objInventoryEntry.Anzahl.Value, 0);
                    objInventoryEntry.Anzahl = anzahl;
                }

                if (objInventoryEntry.Gewicht > 0)
                {
                    gewicht = Math.Round(objInventoryEntry.Gewicht.Value, 2);
                    objInventoryEntry.Gewicht = gewicht;
                }

                if (objInventoryEntry.Preis > 0)
                {
                    preis = Math.Round(objInventoryEntry.Preis.Value, 2);
                    objInventoryEntry.Preis = preis;
                }

                if (objInventoryEntry.Einheit == 20)
                {
                    if (!anzahl.Equals(0) && !preis.Equals(0))
                    {
                        // Unit 20: Anzahl 4 and Preis 250.00 give Betrag 1000.00.
                        objInventoryEntry.Betrag = Math.Round(anzahl * preis, 2);
                    }
                    else if (preis.Equals(0))
                    {
                        // preis ist null der gesamte Wert muss berechnet werden
                        this.TierPreisBerechnen(objInventoryEntry);
                    }
                }
                else
                {
                    // With no weight but an existing amount, the weight is back-solved first:
                    // Betrag 1200, Preis 2.00, Anzahl 4 gives Gewicht 150.00.
                    if (!anzahl.Equals(0) && !preis.Equals(0) && gewicht.Equals(0) && !betrag.Equals(0))
                    {
                        gewicht = Math.Round(betrag / preis / anzahl, 2);
                        objInventoryEntry.Gewicht = gewicht;
                    }

                    if (!anzahl.Equals(0) && !preis.Equals(0) && !gewicht.Equals(0))
                    {
                        // Anzahl 4, Preis 2.00, Gewicht 150.00 give Betrag 1200.00; a back-solved
                        // weight that was rounded can make this differ slightly from the previous
                        // amount.
                        objInventoryEntry.Betrag = Math.Round(anzahl * preis * gewicht, 2);
                    }
                    else if (preis.Equals(0))
                    {
                        // preis ist null der gesamte Wert muss berechnet werden
                        this.TierPreisBerechnen(objInventoryEntry);
                    }
                }
            }
        }

        /// <summary>
        /// IsRichtpreis is reset first and set only when the entry has a positive price equal in
        /// value to the guide price looked up for its category and unit.
        /// </summary>
        private void SetIsRichtpreis(Inventar objInventoryEntry)
        {
            int kategorie = objInventoryEntry.Tierkategorie ?? 0;
            int einheit = objInventoryEntry.Einheit ?? 0;

            decimal? preis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear, kategorie, einheit, PriceIndicationHelper.IndicationType.Preis);

            objInventoryEntry.IsRichtpreis = false;
            if (objInventoryEntry.Preis > 0
                && preis != null
                && objInventoryEntry.Preis.Equals(preis)
                && objInventoryEntry.Preis > 0)
            {
                objInventoryEntry.IsRichtpreis = true;
            }
        }

        /// <summary>
        /// Looks up the guide price and its lower and upper bounds for the entry's category and
        /// unit. Without a guide price it only shows a notice naming the current year.
        /// </summary>
        private void RichtpreisAuswahl()
        {
            int kategorie = this.InventarEntry.Tierkategorie ?? 0;
            int einheit = this.InventarEntry.Einheit ?? 0;
            decimal? preis = null;
            decimal? preisVon = null;
            decimal? preisBis = null;

            preis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear, kategorie, einheit, PriceIndicationHelper.IndicationType.Preis);
            preisVon = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear, kategorie, einheit, PriceIndicationHelper.IndicationType.PreisVon);
            preisBis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear, kategorie, einheit, PriceIndicationHelper.IndicationType.PreisBis);

            // Nachschlagen nicht möglich
            if (preis is null)
            {
                DialogService.Current.Confirm(
                    string.Format(BetriebsdatenLocalization.StockInventoryRichtpreisLookupNotPossible, SecurityUserCache.Current.CurrentYear),
                    BetriebsdatenLocalization.StockInventoryRichtpreisLookupNotPossibleTitle);

                return;
            }

            // Literal backslash-n sequences in the localized text are turned into real line breaks
            // before the price and bounds are inserted.
            string messageText = string.Format(BetriebsdatenLocalization.StockInventoryRichtpreisUpperLowerMargin.Replace("\\n", "\r\n"), preis, preisVon, preisBis);
            // Only on confirmation is the guide price applied; the amount and the guide-price flag
            // are then recomputed from it.
            if (DialogService.Current.Confirm(messageText, BetriebsdatenLocalization.StockInventoryIsRichtpreis))
            {
                this.InventarEntry.Preis = preis;
                this.TierBetragBerechnen(this.InventarEntry);
                this.SetIsRichtpreis(this.InventarEntry);
            }
        }

        #endregion
    }
}

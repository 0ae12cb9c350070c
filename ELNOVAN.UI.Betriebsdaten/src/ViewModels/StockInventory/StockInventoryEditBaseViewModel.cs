/*
 * Backs the edit screen for one stock inventory entry (Inventar). On activation it loads the unit
 * types sorted by text and, when the overview has an account selected, that account's product
 * groups. It then builds the cancel, product-pick and Richtpreis commands and the menu, and
 * subscribes to its own, the entry's and the current Mandant's change events; Deactivated removes
 * those subscriptions. Picking a product copies its number, name, contra account, cost unit, unit
 * and price indication into the entry. Edits to quantity, price or amount keep Betrag equal to
 * Anzahl times Preis, rounded to two decimals, and refresh the entry's IsRichtpreis flag.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.StockInventory;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.StockInventory;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.Dialogs;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.StockInventory
{
    public class StockInventoryEditBaseViewModel : InventarBaseViewModel
    {
        private bool isBelegnummerFocused;
        private readonly ObservableCollection<AtEigenschaft> unitTypes = new ObservableCollection<AtEigenschaft>();
        private readonly ObservableCollection<ProductItem> productItems = new ObservableCollection<ProductItem>();
        private ProductItem selectedProduct;
        private AtEigenschaft selectedUnitType;
        private Inventar inventarEntry;

        private ICommand saveCommand;
        private ICommand cancelCommand;
        private ICommand selectProductCommand;
        private ICommand selectRichtpreisCommand;

        /// <summary>
        /// SaveCommand is created once here, while the other commands are rebuilt on every
        /// activation.
        /// </summary>
        public StockInventoryEditBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
            this.SaveCommand = new SaveInventarCommand(this);
        }

        public bool IsBelegnummerFocused
        {
            get { return this.isBelegnummerFocused; }
            set { this.Set(() => this.IsBelegnummerFocused, ref this.isBelegnummerFocused, value); }
        }

        public ObservableCollection<ProductItem> ProductItems
        {
            get { return this.productItems; }
        }

        public ProductItem SelectedProduct
        {
            get { return this.selectedProduct; }
            set { this.Set(() => this.SelectedProduct, ref this.selectedProduct, value); }
        }

        public override Inventar InventarEntry
        {
            get { return this.inventarEntry; }
            set { this.Set(() => this.InventarEntry, ref this.inventarEntry, value); }
        }

        public ObservableCollection<AtEigenschaft> UnitTypes
        {
            get { return this.unitTypes; }
        }

        public AtEigenschaft SelectedUnitType
        {
            get { return this.selectedUnitType; }
            set { this.Set(() => this.SelectedUnitType, ref this.selectedUnitType, value); }
        }

        public ICommand SaveCommand
        {
            get { return this.saveCommand; }
            private set { this.Set(() => this.SaveCommand, ref this.saveCommand, value); }
        }

        public ICommand CancelCommand
        {
            get { return this.cancelCommand; }
            private set { this.Set(() => this.CancelCommand, ref this.cancelCommand, value); }
        }

        public ICommand SelectProductCommand
        {
            get { return this.selectProductCommand; }
            private set { this.Set(() => this.SelectProductCommand, ref this.selectProductCommand, value); }
        }

        public ICommand SelectRichtpreisCommand
        {
            get { return this.selectRichtpreisCommand; }
            private set { this.Set(() => this.SelectRichtpreisCommand, ref this.selectRichtpreisCommand, value); }
        }

        public override void Activated()
        {
            base.Activated();

            // Raised on every activation so bindings re-read ShowCostUnit for the current Mandant.
            OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowCostUnit));

            // Both lists are cleared before refilling so repeated activations do not add
            // duplicates.
            this.UnitTypes.Clear();
            AtEigenschaftHelper.GetUnits(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear)
                .OrderBy(u => u.Text)
                .ForEach(this.UnitTypes.Add);

            this.ProductItems.Clear();
            // Without an account selected on the overview, the product list stays empty, so the
            // product dialog has nothing to offer and UpdateProduct finds no match.
            if (this.BetriebsdatenViewModel.StockInventoryOverviewViewModel.Account != null)
            {
                StockHelper.GetProducts(SecurityUserCache.Current.LanguageCode,
                        SecurityUserCache.Current.CurrentYear, this.BetriebsdatenViewModel.StockInventoryOverviewViewModel.Account.KontoNr)
                    .ForEach(this.ProductItems.Add);
            }

            this.SelectProductCommand = new RelayCommand(p =>
            {
                // The dialog receives a copy of the product groups and the current selection; what
                // it returns replaces SelectedProduct, which runs the product branch of
                // OnPropertyChanged once that handler is attached.
                this.SelectedProduct = BetriebsdatenDialogService.Instance.ShowProductItems(this.ProductItems.ToList(), this.SelectedProduct);
            });

            this.CancelCommand = new RelayCommand(p =>
            {
                // Does nothing when no entry is loaded; otherwise the entry is undone and reset
                // before the view switches back to the overview.
                if (this.InventarEntry != null)
                {
                    this.InventarEntry.UndoAllChanges();
                    this.InventarEntry.ResetChanges();
                    new SwitchBetriebsdatenViewCommand(this.BetriebsdatenViewModel, BetriebsdatenViewType.StockInventoryOverview).Execute(null);
                }
            });
            
            this.SelectRichtpreisCommand = new RelayCommand(p =>
            {
                this.RichtpreisAuswahl();
            });

            // InitMenu must come after the command assignments above because the menu entries take
            // SaveCommand and CancelCommand as they are at this point.
            this.InitMenu();
            // Restores the selection from the entry before OnPropertyChanged is attached below, so
            // this assignment does not copy product data back into the entry.
            this.UpdateProduct();


            this.PropertyChanging += this.OnPropertyChanging;
            this.PropertyChanged += this.OnPropertyChanged;


            // OnPropertyChanged only attaches to entries assigned while it is subscribed, so an
            // entry set before activation is attached here.
            if (this.InventarEntry != null)
            {
                this.InventarEntry.PropertyChanged += this.InventarEntry_PropertyChanged;
            }
            // Paired with the removal in Deactivated; without it the Mandant would keep this view
            // model reachable and events would be handled twice after the next activation.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += this.OnCurrentMandantPropertyChanged;
        }

        /// <summary>
        /// Detaches from the outgoing entry just before InventarEntry is replaced;
        /// OnPropertyChanged attaches to the incoming one, so only the current entry drives the
        /// calculations.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == BindableBase.GetPropertyName(() => this.InventarEntry))
            {
                if (this.InventarEntry != null)
                {
                    this.InventarEntry.PropertyChanged -= this.InventarEntry_PropertyChanged;
                }
            }

        }


        /// <summary>
        /// A quantity or price change recomputes the amount, e.g. Anzahl 3 and Preis 2.50 give
        /// Betrag 7.50. An amount change recomputes the price, e.g. Betrag 10 and Anzahl 3 give
        /// Preis 3.33. Either way IsRichtpreis is refreshed, and zero or negative values leave
        /// everything untouched.
        /// </summary>
        private void InventarEntry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "Anzahl" || e.PropertyName == "Preis")
            {

                if (InventarEntry != null && InventarEntry.Anzahl > 0 && InventarEntry.Preis > 0)
                {
                    VorratBetragBerechnen(this.InventarEntry);
                    SetIsRichtpreis(this.InventarEntry);
                }
            }
            if (e.PropertyName == "Betrag")
            {
                
                if(InventarEntry != null && InventarEntry.Betrag > 0)
                {
                    // While the price is derived from the amount, the Preis change raised inside
                    // VorratPreisBerechnen re-enters this handler. Because calculateBetrag is
                    // false, Betrag is not recomputed from the rounded price, which would
                    // overwrite the typed amount (10 / 3 = 3.33, then 3 × 3.33 = 9.99).
                    calculateBetrag = false;
                    VorratPreisBerechnen(this.InventarEntry);
                    SetIsRichtpreis(this.InventarEntry);
                    calculateBetrag = true;
                }

            }
        }

        /// <summary>
        /// Undoes every subscription made in Activated and clears the menu, so the next activation
        /// starts without duplicate handlers or menu entries.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();

            this.BetriebsdatenViewModel.Menu.Clear();
            this.PropertyChanged -= this.OnPropertyChanged;
            this.PropertyChanging -= this.OnPropertyChanging;
            if (this.InventarEntry != null)
            {
                this.InventarEntry.PropertyChanged -= this.InventarEntry_PropertyChanged;
            }
            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= this.OnCurrentMandantPropertyChanged;
        }

        /// <summary>
        /// Searches each product group's SubProducts for the first product whose number equals the
        /// entry's Produktnummer; SelectedProduct ends up null when there is no entry or no match.
        /// </summary>
        public void UpdateProduct()
        {
            this.SelectedProduct = null;
            if (this.InventarEntry == null)
            {
                return;
            }
            foreach (var productGroup in this.ProductItems)
            {
                var selectedProduct = productGroup.SubProducts.Find(p => p.ProductNumber == InventarEntry.Produktnummer);
                if (selectedProduct != null)
                {
                    this.SelectedProduct = selectedProduct;
                    return;
                }
            }
        }

        /// <summary>
        /// Declared async void because it awaits cache loads; everything before the first await
        /// still runs synchronously inside the setter that raised the event.
        /// </summary>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.InventarEntry))
            {

                // The handler is detached while UpdateProduct sets SelectedProduct, so loading an
                // entry only mirrors its product into the selection. Otherwise the product branch
                // below would run and overwrite Buchungstext, accounts, unit and price.
                if(InventarEntry != null && InventarEntry.Produktnummer != null)
                {
                    this.PropertyChanged -= this.OnPropertyChanged;
                    UpdateProduct();
                    this.PropertyChanged += this.OnPropertyChanged;
                }

                // Pairs with OnPropertyChanging, which has already detached the previous entry.
                if (this.InventarEntry != null)
                {
                    this.InventarEntry.PropertyChanged += this.InventarEntry_PropertyChanged;
                }

                // The contra account is looked up in the cache as it stands; the cost unit is
                // looked up after its cache is loaded, and only when the Mandant shows cost units.
                this.UpdateGegenkontoFromEntity();
                await this.UpdateCostUnitFromEntity();

            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedUnitType)
                && this.InventarEntry != null)
            {
                // Clearing the unit selection writes null into Einheit.
                this.InventarEntry.Einheit = this.SelectedUnitType?.ElementCode;
            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedProduct)
                && this.InventarEntry != null)
            {
                // A null product keeps the old Produktnummer but still clears Buchungstext.
                if (this.SelectedProduct != null)
                {
                    this.InventarEntry.Produktnummer = this.SelectedProduct.ProductNumber;
                }
                this.InventarEntry.Buchungstext = this.SelectedProduct?.Name;

                if (this.SelectedProduct != null)
                {
                    // The loads are awaited before the lookups below read AccountsCache.
                    await CacheHelper.LoadAllActiveNominalAccountsAsync();
                    await CacheHelper.LoadAllActiveCostUnitsAsync();

                    // No matching nominal account leaves SelectedContraAccount null.
                    Sachkonto gegenkonto = AccountsCache.AllActiveNominalAccounts.Find((Sachkonto n) => n.SachkontoNr == this.SelectedProduct?.Gegenkonto);
                    this.SelectedContraAccount = gegenkonto;

                    // A missing Mandant counts as not showing cost units, and the cost unit
                    // selection is then left as it was.
                    if (SecurityUserCache.Current.CurrentMandant?.ShowCostUnit ?? false)
                    {

                        await CacheHelper.LoadAllActiveCostUnitsAsync();

                        Kostenkonto costunit = AccountsCache.AllActiveCostUnits.Find((Kostenkonto c) => c.KostenkontoNr == this.SelectedProduct.KostenTraeger);

                        this.SelectedCostUnit = costunit;

                    }

                    // The product's unit comes from the shared AtEigenschaft entry whose
                    // ElementCode is the product number; its Wert is then matched against
                    // UnitTypes.
                    AtEigenschaft atEigenschaft = AtSharedCache.AtEigenschafts.Find(e => e.ElementCode == this.SelectedProduct.ProductNumber);
                    // If the product has no property entry, atEigenschaft is null, and no unit is
                    // selected.
                    this.SelectedUnitType = atEigenschaft == null ? null : this.UnitTypes.Find(u => u.ElementCode == atEigenschaft.Wert);

                    // Setting SelectedUnitType above has already written Einheit through this
                    // handler's unit branch. So the price indication is fetched only when both
                    // product number and unit are known; otherwise Preis keeps its value.
                    if (this.InventarEntry.Produktnummer != null &&
                        this.InventarEntry.Einheit != null)
                    {
                        this.InventarEntry.Preis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear,
                            this.InventarEntry.Produktnummer.Value, this.InventarEntry.Einheit.Value, PriceIndicationHelper.IndicationType.Preis);
                    }
                }


            }
        }
        /// <summary>
        /// Selects the cost unit whose number equals the entry's Kostenträger; when the Mandant
        /// does not show cost units, SelectedCostUnit is not touched.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateCostUnitFromEntity()
        {

            if (SecurityUserCache.Current.CurrentMandant?.ShowCostUnit ?? false)
            {

                await CacheHelper.LoadAllActiveCostUnitsAsync();

                Kostenkonto costunit = AccountsCache.AllActiveCostUnits.Find((Kostenkonto c) => c.KostenkontoNr == this.InventarEntry?.Kostenträger);
                this.SelectedCostUnit = costunit;

            }
        }

        /// <summary>
        /// Selects the nominal account matching the entry's Gegenkonto, or null when there is no
        /// entry or no match.
        /// </summary>
        private void UpdateGegenkontoFromEntity()
        {
            Sachkonto gegenkonto = AccountsCache.AllActiveNominalAccounts.Find((Sachkonto n) => n.SachkontoNr == this.InventarEntry?.Gegenkonto);
            this.SelectedContraAccount = gegenkonto;
        }

        /// <summary>
        /// Save is bound to Ctrl+S and Cancel to Esc, using the commands assigned in Activated.
        /// </summary>
        private void InitMenu()
        {
            this.AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Save,
                this.SaveCommand, "Ctrl+S", false, false, false) { Tag = ELNOVAN.UI.Common.Localization.CommonLocalization.Save }, false);

            this.AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Cancel,
                this.CancelCommand, "Esc", false, false, false), true);
        }

        /// <summary>
        /// Any Mandant change re-raises ShowCostUnit; when the changed property is named
        /// ShowCostUnit, the entry is also undone and reset.
        /// </summary>
        private void OnCurrentMandantPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {

            OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowCostUnit));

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
        /// Derives Preis from Betrag and Anzahl, both rounded to two decimals, and writes the
        /// rounded Betrag back; non-positive inputs count as 0. For example, Betrag 10.004 and
        /// Anzahl 4 become Betrag 10.00 and Preis 2.50.
        /// </summary>
        private void VorratPreisBerechnen(Inventar objInventoryEntry)
        {
            decimal Betr = 0;
            decimal Anz = 0;
            decimal Pr = 0;

            if (objInventoryEntry.Betrag > 0)
            {
                Betr = Math.Round((decimal)objInventoryEntry.Betrag, 2);
                objInventoryEntry.Betrag = Betr;
            }
            if (objInventoryEntry.Anzahl > 0)
            {
                Anz = Math.Round((decimal)objInventoryEntry.Anzahl, 2);
            }
            if (objInventoryEntry.Preis > 0)
            {
                Pr = Math.Round((decimal)objInventoryEntry.Preis, 2);
            }

            // With Anzahl 0 but a positive price, Preis is set to the full amount; when both are
            // 0, Preis is left unchanged. Any derived price clears IsRichtpreis.
            if (!Anz.Equals(0))
            {
                objInventoryEntry.Preis = Math.Round(Betr / Anz, 2);
                objInventoryEntry.IsRichtpreis = false;
            }
            else
            {
                if (!Pr.Equals(0))
                {
                    objInventoryEntry.Preis = Betr;
                    objInventoryEntry.IsRichtpreis = false;
                }
            }

        }
        /// <summary>
        /// Cleared only while InventarEntry_PropertyChanged derives the price from the amount, so
        /// VorratBetragBerechnen skips its work during that time.
        /// </summary>
        private Boolean calculateBetrag = true;

        /// <summary>
        /// Recomputes Betrag when Anzahl and Preis are positive and calculateBetrag is set, first
        /// writing the rounded quantity and price back. For example, Anzahl 2.004 and Preis 1.5
        /// become 2.00 and 1.50, giving Betrag 3.00.
        /// </summary>
        private void VorratBetragBerechnen(Inventar objInventoryEntry)
        {
            if (objInventoryEntry.Anzahl > 0)
            {
                if (objInventoryEntry.Preis > 0)
                {
                    if (calculateBetrag == true)
                    {
                        decimal Anz = 0;
                        decimal Pr = 0;
                        if (objInventoryEntry.Betrag > 0)
                        {
                            Math.Round((decimal)objInventoryEntry.Betrag, 2);
                        }
                        if (objInventoryEntry.Anzahl > 0)
                        {
                            Anz = Math.Round((decimal)objInventoryEntry.Anzahl, 2);
                            objInventoryEntry.Anzahl = Anz;
                        }
                        if (objInventoryEntry.Preis > 0)
                        {
                            Pr = Math.Round((decimal)objInventoryEntry.Preis, 2);
                            objInventoryEntry.Preis = Pr;
                        }

                        if (!Anz.Equals(0) && !Pr.Equals(0))
                        {
                            objInventoryEntry.Betrag = Math.Round(Anz * Pr, 2);
                        }
                        else
                        {
                            // Reached when a positive price rounds to 0, e.g. Preis 0.004, and the
                            // price is then derived from the amount instead. A quantity that
                            // rounds to 0 with a nonzero price leaves Betrag unchanged.
                            if (Pr.Equals(0))
                            {
                                VorratPreisBerechnen(objInventoryEntry);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// IsRichtpreis becomes true only when the positive Preis equals the year's price
        /// indication for the entry's product and unit, a missing number or unit being looked up as
        /// 0. With indication 2.50, Preis 2.50 gives true, while Preis 2.49 or no indication gives
        /// false.
        /// </summary>
        private void SetIsRichtpreis(Inventar objInventoryEntry)
        {

            int ProductNumber = objInventoryEntry.Produktnummer ?? 0;
            int Unit = objInventoryEntry.Einheit ?? 0;

            decimal? Preis = null;

            Preis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear,
                                        ProductNumber, Unit, PriceIndicationHelper.IndicationType.Preis);

            objInventoryEntry.IsRichtpreis = false;

            if (objInventoryEntry.Preis > 0)
            {
                objInventoryEntry.IsRichtpreis = (objInventoryEntry.Preis.Equals(Preis) && objInventoryEntry.Preis > 0);
            }

        }

        /// <summary>
        /// Looks up the price indication and its lower and upper bounds for the current year;
        /// without an indication it shows that the lookup is not possible and leaves the entry
        /// unchanged.
        /// </summary>
        private void RichtpreisAuswahl()
        {
            int ProductNumber = InventarEntry.Produktnummer ?? 0;
            int Unit = InventarEntry.Einheit ?? 0;
            decimal? Preis = null;
            decimal? lowerMargin = null;
            decimal? upperMargin = null;

            Preis = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear,
                                                    ProductNumber, Unit, PriceIndicationHelper.IndicationType.Preis);

            lowerMargin = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear,
                                                    ProductNumber, Unit, PriceIndicationHelper.IndicationType.PreisVon);

            upperMargin = PriceIndicationHelper.GetPriceIndication(SecurityUserCache.Current.CurrentYear,
                                                    ProductNumber, Unit, PriceIndicationHelper.IndicationType.PreisBis);

            if (!Preis.HasValue)
            {
                ELNOVAN.UI.Common.DialogService.DialogService.Current.Confirm(string.Format(BetriebsdatenLocalization.StockInventoryRichtpreisLookupNotPossible, SecurityUserCache.Current.CurrentYear),
                               BetriebsdatenLocalization.StockInventoryRichtpreisLookupNotPossibleTitle);
                return;
            }

            // The localized text holds line breaks as a literal backslash-n, turned into CRLF
            // here; the placeholders receive the indication, lower bound and upper bound, in that
            // order.
            string message = string.Format(BetriebsdatenLocalization.StockInventoryRichtpreisUpperLowerMargin.Replace("\\n", "\r\n"), Preis, lowerMargin, upperMargin);
            bool DateToday = ELNOVAN.UI.Common.DialogService.DialogService.Current.Confirm(message, BetriebsdatenLocalization.StockInventoryIsRichtpreis);

            // On confirmation the indication becomes Preis, then price, amount and IsRichtpreis
            // are recalculated in that order.
            if (DateToday)
            {
                InventarEntry.Preis = Preis;
                VorratPreisBerechnen(InventarEntry);
                VorratBetragBerechnen(InventarEntry);
                SetIsRichtpreis(InventarEntry);
            }

        }
    }
}

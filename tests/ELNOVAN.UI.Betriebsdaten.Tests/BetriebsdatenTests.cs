/*
 * Runs the farm data view models and helpers without a UI, against static fakes and the shared
 * lookup cache. The constructor gives every test a fresh user for Year, empty account and lookup
 * caches, and empty fake stores. Each test then adds the rows it needs, mostly as entries in
 * AtSharedCache. Screens are either built alone or taken from a main view model made by
 * NewMainViewModel, and their protected activation or reload methods are awaited through Run.
 * Results are read from the screens and from what the fake service recorded as saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Betriebsdaten.Commands.AnimalInventory;
using ELNOVAN.UI.Betriebsdaten.Commands.GeneralInformation;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.Converters;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.Model.LandUse;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.AnimalInventory;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;
using ELNOVAN.UI.Betriebsdaten.ViewModels.LandUse;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using Unity;
using Xunit;

namespace ELNOVAN.UI.Betriebsdaten.Tests
{
    /// <summary>
    /// The farm data jobs that run without WPF: land use with its sums, the divisor rows, the general information's
    /// divisors, the animal inventory amounts, and the At table lookups the screens rest on (reference prices, animal
    /// types, stock products, At properties, plot lists). Services are the fakes of Fakes.cs.
    /// </summary>
    public class BetriebsdatenTests
    {
        /// <summary>
        /// The user's business year, and the reference year for the validity ranges of the lookup
        /// rows.
        /// </summary>
        private const int Year = 2024;

        public BetriebsdatenTests()
        {
            // Set before any screen reads the user's year or lock state; one test later turns on
            // the lock for this user.
            SecurityUserCache.Current = new SecurityUser(new User(), Guid.NewGuid(), Year) { CurrentMandant = new Mandant() };
            // The caches are static and would otherwise keep the previous test's rows.
            AccountsCache.ResetCache();
            // The one cost unit that the divisor and land use tests look up by number.
            FakeAccounting.CostUnits = new List<Kostenkonto> { new Kostenkonto { KostenkontoNr = "8100", Description = "Weizen" } };
            AtSharedCache.ClearCache();
            FakeManagement.Settings = new List<MandantSetting>();
            FakeManagement.SavedSettings = new List<MandantSetting>();
            FakeBetriebsdaten.LandUse = new List<Bodennutzung>();
            FakeBetriebsdaten.LandUseDetails = new List<BodennutzungDetail>();
            FakeBetriebsdaten.Divisors = new List<Divisor>();
            FakeBetriebsdaten.Inventory = new List<Inventar>();
            FakeBetriebsdaten.Deliveries = new List<Lieferung>();
            FakeBetriebsdaten.Saved = new List<object>();
        }

        [Fact]
        public async Task LandUseShowsStoredAreasWithTheirSumsAndSavesAnEditedDetailRow()
        {
            // Element 1 has a stored area of 10, element 2 has two detail rows of 1 and 2, and the
            // plots give a farm area of 15.
            FakeBetriebsdaten.LandUse = new List<Bodennutzung> { new Bodennutzung { ElementCode = 1, Flaeche = 10m } };
            FakeBetriebsdaten.LandUseDetails = new List<BodennutzungDetail>
            {
                new BodennutzungDetail { ElementCode = 2, Flaeche = 1m, Kostenträger = "8100" },
                new BodennutzungDetail { ElementCode = 2, Flaeche = 2m }
            };
            FakeBetriebsdaten.FarmAreaOfPlots = 15m;
            var viewModel = new LandUseViewModel(null);

            await viewModel.LoadLandUseAsync();

            var items = viewModel.LandUseItems;
            var corn = items.OfType<EditableLandUseItem>().Single(i => i.ElementCode == 2);
            var sums = items.OfType<CalculatedLandUseItem>().ToList();
            Assert.Equal(10m, items.Single(i => i.ElementCode == 1).TotalLandUse);
            Assert.Equal(3m, corn.TotalLandUse);
            // The sums trace as follows: element 2 totals 1 + 2 = 3, the whole area is 10 + 3 =
            // 13, and the difference to the plots is 13 - 15 = -2, which shows the error message.
            Assert.Equal(new[] { 3m, 13m, -2m }, sums.Select(s => s.TotalLandUse));
            Assert.True(sums.Last().IsErrorMsgVisible);
            // The detail row's cost unit number is resolved to the cached cost unit.
            Assert.Equal("8100", corn.BodennutzungDetails[0].Kostenträger.KostenkontoNr);

            // Editing one detail row recalculates at once and saves, with no separate save call.
            corn.BodennutzungDetails[1].Flaeche = 4m;

            // Now the sums are 1 + 4 = 5, 10 + 5 = 15 and 15 - 15 = 0, so the error message goes
            // away.
            Assert.Equal(new[] { 5m, 15m, 0m }, sums.Select(s => s.TotalLandUse));
            Assert.False(sums.Last().IsErrorMsgVisible);
            // Both the summed row and the edited detail row are saved.
            Assert.Contains(FakeBetriebsdaten.Saved.OfType<Bodennutzung>(), b => b.ElementCode == 2 && b.Flaeche == 5m);
            Assert.Contains(FakeBetriebsdaten.Saved.OfType<BodennutzungDetail>(), d => d.ElementCode == 2 && d.Flaeche == 4m);
        }

        [Fact]
        public async Task DivisorsAreShownOneRowPerCostUnitWithTheirThreeKinds()
        {
            // Fills the cost unit cache, which the converter reads for the description.
            await CacheHelper.LoadAllActiveCostUnitsAsync();
            // Three divisors of two cost units become one row per unit, with each kind in its own
            // columns.
            var rows = ResultToResultListConverter.ConvertToDivisorResultList(new List<Divisor>
            {
                new Divisor { KostenkontoNr = "8100", Art = (int)DivisorArt.Umfang, Value = 12.5m, Type = 3, Text = 7, Decimals = 1 },
                new Divisor { KostenkontoNr = "8100", Art = (int)DivisorArt.Leistung, Value = 40m },
                new Divisor { KostenkontoNr = "8200", Art = (int)DivisorArt.Frei, Value = null }
            });

            Assert.Equal(new[] { "8100", "8200" }, rows.Select(r => r.KostenkontoNr));
            Assert.Equal("Weizen", rows[0].KostenkontoBezeichnung);
            Assert.Equal((12.5m, 3, 7, 1, 40m), (rows[0].DivisorUmfangValue.Value, rows[0].DivisorUmfangType, rows[0].DivisorUmfangUnit, rows[0].DivisorUmfangDecimals, rows[0].DivisorLeistungValue.Value));
            // A free divisor without a value shows 0.
            Assert.Equal(0m, rows[1].DivisorFreeValue);
        }

        [Fact]
        public async Task DemandsAndDeliveriesAreListedOnActivationWithTheirNewEntry()
        {
            // Two entries of different accounts; the overview must list only the one for its own
            // account.
            FakeBetriebsdaten.Inventory = new List<Inventar> { new Inventar { Konto = "1100" }, new Inventar { Konto = "1200" } };
            FakeBetriebsdaten.Deliveries = new List<Lieferung> { new Lieferung() };
            var main = NewMainViewModel();
            main.DemandsOverviewViewModel.Account = new Sachkonto { KontoNr = "1100" };

            // Activation loads the list and adds the New entry to the menu.
            await Run(main.DemandsOverviewViewModel);
            Assert.Single(main.DemandsOverviewViewModel.InventoryList);
            Assert.Contains(main.Menu, m => m.Header == BetriebsdatenLocalization.New);

            // The first overview is left before the second is activated, as a view switch would
            // do.
            main.DemandsOverviewViewModel.Deactivated();
            await Run(main.DeliveryOverviewViewModel);
            Assert.Single(main.DeliveryOverviewViewModel.DeliveryList);
            Assert.Contains(main.Menu, m => m.Header == BetriebsdatenLocalization.New);
        }

        [Fact]
        public async Task AnimalInventoryFromTheDaldaRiaRegisterIsReadOnly()
        {
            // The register setting, stored as the text True, makes the animal inventory come from
            // the register.
            FakeManagement.Settings = new List<MandantSetting> { new MandantSetting { Key = MandantSettingStrings.AteTierregister, Value = "True" } };
            var main = NewMainViewModel();
            main.AnimalInventoryOverviewViewModel.Account = new Sachkonto { KontoNr = "1300" };

            await Run(main.AnimalInventoryOverviewViewModel);

            Assert.True(main.AnimalInventoryOverviewViewModel.FarmdataLocked);
            // Locked data offers no New entry.
            Assert.DoesNotContain(main.Menu, m => m.Header == BetriebsdatenLocalization.New);
        }

        [Fact]
        public async Task AnAnimalInventoryEntryTheSaveRefusesOpensForEditingWithItsErrors()
        {
            // An entry with only its account fails validation on save.
            var entry = new Inventar { Konto = "1300" };

            var main = await OpenAnimalInventoryEntry(entry);

            Assert.Same(entry, main.AnimalInventoryEditViewModel.InventarEntry);
            Assert.True(entry.HasErrors);
            // The refused entry stays open on the edit screen rather than being dropped.
            Assert.Equal(BetriebsdatenViewType.AnimalInventoryEdit, main.BetriebsdatenViewType);
        }

        [Fact]
        public async Task AnAnimalInventoryEntryOpenedWhileTheFarmDataIsLockedIsNotSaved()
        {
            var entry = new Inventar { Konto = "1300", Anzahl = 3m };
            FakeBetriebsdaten.Inventory.Add(entry);
            // The lock is read from the user, so opening the entry must not save it.
            SecurityUserCache.Current.FarmdataLocked = true;

            var main = await OpenAnimalInventoryEntry(entry);

            Assert.Empty(FakeBetriebsdaten.Saved);
            Assert.Same(entry, main.AnimalInventoryEditViewModel.InventarEntry);
        }

        // The entry selected in the animal inventory overview and opened with its edit command.
        private static async Task<BetriebsdatenViewModel> OpenAnimalInventoryEntry(Inventar entry)
        {
            var main = NewMainViewModel();
            var overview = main.AnimalInventoryOverviewViewModel;
            overview.Account = new Sachkonto { KontoNr = "1300" };
            // The edit command works on the overview's selected entry.
            overview.SelectedInventoryItem = entry;
            (AccountsCache.AllActiveNominalAccounts, AccountsCache.AllActiveCostUnits) = (new List<Sachkonto>(), new List<Kostenkonto>());
            // Unit rows for codes 6 and 20, valid across the whole year range, so the edit screen
            // can name an entry's unit.
            int unit = (int)BetriebsdatenExtensions.DataType.Unit;
            AtSharedCache.AtEigenschafts.AddRange(new[]
            {
                new AtEigenschaft { Typ = unit, ElementCode = 6, Text = "Stück", Sprache = 1, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtEigenschaft { Typ = unit, ElementCode = 20, Text = "kg", Sprache = 1, GueltigAbJahr = 2000, GueltigBisJahr = 9999 }
            });

            // Runs the edit command as the button would.
            await ((EditAnimalInventarCommand)overview.EditCommand).ExecuteAsync(null);
            return main;
        }

        [Fact]
        public async Task GeneralInformationReadsBackItsDivisorsWhichTheDivisorListLeavesOut()
        {
            var screen = NewMainViewModel().GeneralInformationViewModel;
            (screen.GveTotalEigene, screen.GveTotalAnwesend, screen.ArbeitskrafteinheitenTotal, screen.VerbrauchereinheitenTotal) = (12.5m, 10m, 1.5m, 3m);
            // Saving stores the four totals as divisors.
            await ((SaveGeneralInformationCommand)screen.SaveCommand).ExecuteAsync(null);
            // What was saved becomes the stored divisors, plus one divisor of a cost unit.
            FakeBetriebsdaten.Divisors = FakeBetriebsdaten.Saved.OfType<Divisor>().ToList();
            FakeBetriebsdaten.Divisors.Add(new Divisor { KostenkontoNr = "8100", KostenkontoType = 5, Art = (int)DivisorArt.Umfang, Value = 4m });

            // The reload must read the four totals back from those divisors.
            await Run(screen, "InitDataAsync");
            var divisors = new DivisorOverviewViewModel(null);
            await divisors.LoadDivisorsListAsync();

            Assert.Equal(new decimal?[] { 12.5m, 10m, 1.5m, 3m }, new[] { screen.GveTotalEigene, screen.GveTotalAnwesend, screen.ArbeitskrafteinheitenTotal, screen.VerbrauchereinheitenTotal });
            // The divisor list shows only the cost unit's divisor and leaves out the ones the
            // general information saved.
            Assert.Equal(new[] { "8100" }, divisors.DivisorListItems.Select(r => r.KostenkontoNr));
        }

        [Fact]
        public async Task AConfirmedDaldaRiaImportThatFailsLeavesTheDeliveryTimeUnrecordedSoItRunsAgain()
        {
            // The import shows a dialog first, so a dialog service must be set.
            DialogService.Current = new FakeDialogService();

            // Passes new service objects and empty setting lists; per the test name, the confirmed
            // import then fails.
            await DaldaRiaHelper.ImportFromDaldaRiaAsync(NewMainViewModel(), new CP.Management.Management(), new List<MandantSetting>(), new List<MandantSetting>(), new CP.Betriebsdaten.Betriebsdaten());

            // The shown dialog is recorded but the last import time is not, so the import is
            // offered again.
            Assert.Contains(FakeManagement.SavedSettings, s => s.Key == MandantSettingStrings.AteImportDialogShown);
            Assert.DoesNotContain(FakeManagement.SavedSettings, s => s.Key == MandantSettingStrings.AteLastImport);
        }

        [Fact]
        public void OwnershipAreaOfAGroupWithOneOwnedPlotIsThatPlotsArea()
        {
            // One plot of contract kind 1 with area 5 makes the group's ownership area 5.
            var total = new OwnershipAreaFunction().Calculate(new[] { new Grundstueck { Vertragsart = 1, GesamtFlaeche = 5m } });

            Assert.Equal(5m, (decimal)total);
        }

        [Fact]
        public void AnOpenedPlotKeepsItsStoredCantonWhenItsCommunityLiesInAnother()
        {
            int canton = (int)BetriebsdatenExtensions.DataType.Canton;
            // Two canton rows in language 1, with codes 2 and 22.
            AtSharedCache.AtEigenschafts.AddRange(new[]
            {
                new AtEigenschaft { Typ = canton, ElementCode = 2, Text = "Bern", KurzText = "BE", Sprache = 1, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtEigenschaft { Typ = canton, ElementCode = 22, Text = "Waadt", KurzText = "VD", Sprache = 1, GueltigAbJahr = 2000, GueltigBisJahr = 9999 }
            });
            var screen = NewMainViewModel().PlotEditViewModel;
            // A stored canton of 2, together with a community that the test name places in another
            // canton.
            screen.Plot = new Grundstueck { Gemeinde = "Lausanne", Kanton = 2 };

            screen.Activated();

            // Activation keeps the stored canton and selects its row, BE.
            Assert.Equal(2, screen.Plot.Kanton);
            Assert.Equal("BE", screen.SelectedCanton.CantonAbbreviation);
        }

        [Fact]
        public void ANewPlotStartsWithoutTheCommunityAndPropertyTypeChosenForTheLastOne()
        {
            // Selects a community and a property type, leaves the screen, and comes back.
            var screen = NewMainViewModel().PlotCreateViewModel;
            screen.Activated();
            screen.SelectedCommunity = screen.AllCommunities[0];
            screen.SelectedPropertyType = screen.AllPropertyTypes[0];
            screen.Deactivated();

            // A fresh activation clears both choices.
            screen.Activated();

            Assert.Null(screen.SelectedCommunity);
            Assert.Null(screen.SelectedPropertyType);
        }

        private static BetriebsdatenViewModel NewMainViewModel()
        {
            // The main view model takes the container, and only the busy content type is
            // registered in it.
            var container = new UnityContainer();
            container.RegisterType<IBusyContentViewModel, BusyContentViewModel>();
            return new BetriebsdatenViewModel(container);
        }

        // A screen's protected activation (as the view switch starts it) or reload, awaited.
        private static Task Run(object screen, string method = "ActivateAsync") =>
            (Task)screen.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);

        [Theory]
        [InlineData(20, 5, null, 250, 1250)]
        [InlineData(6, 10, 120, 4, 4800)]
        public void AnimalInventoryAmountIsCountTimesPriceAndTheWeightUnlessPricedPerHead(int unit, int count, int? weight, int price, int amount)
        {
            // Built without a parent, only for its two calculation methods.
            var viewModel = new AnimalInventoryEditBaseViewModel(null);
            var entry = new Inventar { Einheit = unit, Anzahl = count, Gewicht = weight, Preis = price };

            // Traced: unit 20 with no weight gives 5 × 250 = 1250, and unit 6 with weight 120
            // gives 10 × 120 × 4 = 4800.
            viewModel.TierBetragBerechnen(entry);
            Assert.Equal(amount, entry.Betrag);

            entry.Preis = null;
            // The reverse step: with the price cleared, it is derived back from amount, count and
            // weight, as 1250 / 5 = 250 or 4800 / (10 × 120) = 4. The result is not marked as a
            // reference price.
            viewModel.TierPreisBerechnen(entry);
            Assert.Equal(price, entry.Preis);
            Assert.False(entry.IsRichtpreis);
        }

        [Fact]
        public void ReferencePriceIsTheOneRowOfYearCodeAndUnit()
        {
            // Year, code and unit pick a row. The older year's row for code 10 must be ignored,
            // and code 11 has two rows for one key.
            AtSharedCache.AtRichtpreises.AddRange(new[]
            {
                new AtRichtpreis { Rechnungsjahr = Year, Code = 10, Preiseinheit = 20, Preis = 800m, PreisVon = 700m, PreisBis = 900m },
                new AtRichtpreis { Rechnungsjahr = Year - 1, Code = 10, Preiseinheit = 20, Preis = 750m },
                new AtRichtpreis { Rechnungsjahr = Year, Code = 11, Preiseinheit = 20, Preis = 1m },
                new AtRichtpreis { Rechnungsjahr = Year, Code = 11, Preiseinheit = 20, Preis = 2m }
            });

            Assert.Equal(800m, PriceIndicationHelper.GetPriceIndication(Year, 10, 20, PriceIndicationHelper.IndicationType.Preis));
            Assert.Equal(900m, PriceIndicationHelper.GetPriceIndication(Year, 10, 20, PriceIndicationHelper.IndicationType.PreisBis));
            // No row for unit 6 gives null.
            Assert.Null(PriceIndicationHelper.GetPriceIndication(Year, 10, 6, PriceIndicationHelper.IndicationType.Preis));
            // Two rows for one key give 0 instead of either price.
            Assert.Equal(0m, PriceIndicationHelper.GetPriceIndication(Year, 11, 20, PriceIndicationHelper.IndicationType.Preis));
        }

        [Fact]
        public void AnimalTypesAreThoseOfTheAccountLanguageAndYear()
        {
            // Only code 1 meets language 0, the year and account 1280. Code 2 has another account,
            // code 3 another language, and code 4 ended the year before.
            AtSharedCache.AtTierarts.AddRange(new[]
            {
                new AtTierart { Code = 1, Bilanzkonto = "1280", Sprache = 0, GueltigAbJahr = Year, GueltigBisJahr = Year },
                new AtTierart { Code = 2, Bilanzkonto = "1281", Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtTierart { Code = 3, Bilanzkonto = "1280", Sprache = 1, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtTierart { Code = 4, Bilanzkonto = "1280", Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = Year - 1 }
            });

            Assert.Equal(new[] { 1 }, AnimalHelper.GetAnimalTypes(0, Year, "1280").Select(t => t.Code));
        }

        [Fact]
        public void StockProductsAreGroupsOfTheAccountWithTheirValidProducts()
        {
            // Two groups of account 1200. Under the first are one product valid this year and one
            // that ended last year.
            AtSharedCache.AtVorratInventarProdukts.AddRange(new[]
            {
                new AtVorratInventarProdukt { Ebene = 0, Node = "A", Code = 100, Name = "Futter", Bilanzkonto = "1200", Sprache = 0, SpracheParent = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtVorratInventarProdukt { Ebene = 1, ParentNode = "A", Node = "A1", Code = 101, Name = "Heu", Bilanzkonto = "1200", Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtVorratInventarProdukt { Ebene = 1, ParentNode = "A", Node = "A2", Code = 102, Name = "Silage", Bilanzkonto = "1200", Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = Year - 1 },
                new AtVorratInventarProdukt { Ebene = 0, Node = "B", Code = 200, Name = "Dünger", Bilanzkonto = "1200", Sprache = 0, SpracheParent = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 }
            });

            var groups = StockHelper.GetProducts(0, Year, "1200");

            // The second group has no products and is left out, and the first keeps only its valid
            // product, 101.
            Assert.Equal("Futter", groups.Single().Name);
            Assert.Equal(new[] { 101 }, groups.Single().SubProducts.Select(p => p.ProductNumber));
        }

        [Fact]
        public void DivisorTypesAreTheStatusPropertiesWithoutHoursInSequence()
        {
            int status = (int)BetriebsdatenExtensions.DataType.Status;
            // Status rows in language 0 with sequences 2 and 1, the hours status, and one row in
            // another language.
            AtSharedCache.AtEigenschafts.AddRange(new[]
            {
                new AtEigenschaft { Typ = status, ElementCode = 5, SequenzNummer = 2, Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtEigenschaft { Typ = status, ElementCode = 6, SequenzNummer = 1, Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtEigenschaft { Typ = status, ElementCode = (int)BetriebsdatenExtensions.Status.Stundenbeträge, SequenzNummer = 0, Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtEigenschaft { Typ = status, ElementCode = 7, SequenzNummer = 0, Sprache = 1, GueltigAbJahr = 2000, GueltigBisJahr = 9999 }
            });

            // Ordered by sequence number, so 6 comes before 5; the hours status and the other
            // language are left out.
            Assert.Equal(new[] { 6, 5 }, AtEigenschaftHelper.GetDivisorTypes(0, Year).Select(e => e.ElementCode));
        }

        [Fact]
        public void PlotListsHoldTheSortedCantonsThenAbroadAndEmptyAndTheThreeKindsOfOwnership()
        {
            int canton = (int)BetriebsdatenExtensions.DataType.Canton;
            // Cantons added out of order: Zürich with code 2 before Bern with code 1.
            AtSharedCache.AtEigenschafts.AddRange(new[]
            {
                new AtEigenschaft { Typ = canton, ElementCode = 2, Text = "Zürich", KurzText = "ZH", Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 },
                new AtEigenschaft { Typ = canton, ElementCode = 1, Text = "Bern", KurzText = "BE", Sprache = 0, GueltigAbJahr = 2000, GueltigBisJahr = 9999 }
            });

            var cantons = PlotHelper.GetCantons(0);

            // Sorted by abbreviation, then two entries without one, with codes 0 and null, which
            // the test name calls abroad and empty.
            Assert.Equal(new[] { "BE", "ZH", null, null }, cantons.Select(c => c.CantonAbbreviation));
            Assert.Equal(new int?[] { 1, 2, 0, null }, cantons.Select(c => c.CantonCode));
            // Eigentum, Vollpacht, Zupacht
            Assert.Equal(new[] { 1, 4, 2 }, PlotHelper.GetPlotPropertyTypes().Select(p => (int)p.PropertyTypeEnum));
        }
    }
}

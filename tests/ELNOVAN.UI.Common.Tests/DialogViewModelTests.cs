/*
 * Checks the starting values of several import and currency dialog view models. These cover the
 * default import year, the exchange rate worked out from two amounts, and which parts of the
 * final-inventory and DaldaRia imports start checked given the client's stored settings. Each view
 * model is built directly from its inputs, with no dialog shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.DialogService.ImportCashDialog;
using ELNOVAN.UI.Common.DialogService.ImportFinalInventoryDialog;
using ELNOVAN.UI.Common.DialogService.ImportFromDaldaRiaDialog;
using ELNOVAN.UI.Common.DialogService.ShowExchangeCurrencyDialog;
using Xunit;

namespace ELNOVAN.UI.Common.Tests
{
    public class DialogViewModelTests
    {
        [Theory]
        [InlineData(2010, 2024, 2021)]
        [InlineData(2022, 2024, 2022)]
        public void ImportYearStartsThreeYearsBackButNotBeforeTheFirstYear(int minYear, int maxYear, int expected)
        {
            // The default is three years before the last year, but never before the first. With a
            // last year of 2024, 2021 comes after 2010, so 2021 is chosen; with a first year of
            // 2022, 2021 is too early, so 2022 is chosen.
            var viewModel = new SelectImportYearViewModel(new DateTime(minYear, 1, 1), new DateTime(maxYear, 1, 1));

            Assert.Equal(expected, viewModel.SelectedImportYear.Value.Year);
        }

        [Fact]
        public void ExchangeRateComesFromTheLocalAmountAndConvertsTheForeignOne()
        {
            // The rate is the local amount divided by the foreign one: 500 / 400 = 1.25.
            var viewModel = new ShowExchangeCurrencyDialogViewModel(400m, 500m);
            Assert.Equal(1.25m, viewModel.ExchangeRate);
            Assert.Equal(500m, viewModel.LocalCurrency);

            // Changing the rate recomputes the local amount from the foreign one: 400 × 0.9 = 360.
            viewModel.ExchangeRate = 0.9m;
            Assert.Equal(360m, viewModel.LocalCurrency);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("0")]
        public void WithoutAPositiveLocalAmountThereIsNoRate(string localAmount)
        {
            // A null or zero local amount leaves both the rate and the local amount null instead
            // of dividing.
            var viewModel = new ShowExchangeCurrencyDialogViewModel(400m, localAmount == null ? (decimal?)null : decimal.Parse(localAmount));

            Assert.Null(viewModel.ExchangeRate);
            Assert.Null(viewModel.LocalCurrency);
        }

        [Fact]
        public void PartsTakenFromDaldaRiaAreNotTakenOverFromLastYear()
        {
            // AteTierregister set to True locks the animal inventory item unchecked.
            // AteGrundstücke set to False leaves its item like all the others, checked and
            // changeable.
            var settings = new List<MandantSetting>
            {
                new MandantSetting { Key = "AteTierregister", Value = "True" },
                new MandantSetting { Key = "AteGrundstücke", Value = "False" },
            };

            var viewModel = new ImportFinalInventoryDialogViewModel(settings);

            var animals = viewModel.SubItems.Single(i => i.ItemType == ImportFinalInventoryItemType.AnimalInventory);
            Assert.False(animals.IsChecked);
            Assert.False(animals.CanChangeChecked);
            Assert.All(viewModel.SubItems.Where(i => i != animals), i => Assert.True(i.IsChecked && i.CanChangeChecked));
            // Eight parts in all, one of which is the animal inventory.
            Assert.Equal(8, viewModel.SubItems.Count);
        }

        [Fact]
        public void DaldaRiaPartsStartAsTheClientLastChoseThem()
        {
            // Only the part whose setting is False starts unchecked; parts with no setting start
            // checked.
            var settings = new List<MandantSetting> { new MandantSetting { Key = "AteBodennutzung", Value = "False" } };

            var viewModel = new ImportFromDaldaRiaDialogViewModel(settings);

            Assert.Equal(
                new[] { ImportFromDaldaRiaItemType.LandUse },
                viewModel.SubItems.Where(i => !i.IsChecked).Select(i => i.ItemType).ToArray());
        }
    }
}

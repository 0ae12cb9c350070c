/*
 * Checks that the WinBiz import dialog's view model reads a stored import order as a bit mask of
 * checked items. After Activated, each part's active-flag option follows its part: unchecking the
 * part unchecks and disables the option, and checking it again enables it. After Deactivated, the
 * items no longer depend on each other.
 */
using System.Linq;
using ELNOVAN.UI.Common.DialogService.WinBizImportDialog;
using Xunit;

namespace ELNOVAN.UI.Common.Tests
{
    public class WinBizImportDialogViewModelTests
    {
        /// <summary>
        /// Single throws unless exactly one item has the given type.
        /// </summary>
        private static WinBizImportExportItem Item(WinBizImportDialogViewModel viewModel, WinBizImportExportItemType type)
        {
            return viewModel.ImportExportItems.Single(i => i.Type == type);
        }

        [Fact]
        public void TheStoredImportOrderChecksItsItems()
        {
            // 42 = bits 1, 3 and 5: the chart of accounts, the cost units and the VAT codes.
            var viewModel = new WinBizImportDialogViewModel(42);

            Assert.Equal(
                new[] { WinBizImportExportItemType.Kontenplan, WinBizImportExportItemType.Kostenkontenplan, WinBizImportExportItemType.Mehrwertsteuer },
                viewModel.ImportExportItems.Where(i => i.IsChecked).Select(i => i.Type).ToArray());
        }

        [Fact]
        public void UncheckingAPartClearsAndLocksItsActiveFlagOption()
        {
            // 0b1111110 is 126: bits 1 to 6 are set and bit 0 is clear.
            var viewModel = new WinBizImportDialogViewModel(0b1111110);
            // Without this call the options do not follow their parts, as the last test shows.
            viewModel.Activated();

            Item(viewModel, WinBizImportExportItemType.Kostenkontenplan).IsChecked = false;

            var child = Item(viewModel, WinBizImportExportItemType.KostenkontenplanAktivInaktiv);
            Assert.False(child.IsChecked);
            Assert.False(child.IsEnabled);
            // Only the unchecked part's option changes.
            Assert.True(Item(viewModel, WinBizImportExportItemType.KontenplanAktivInaktiv).IsChecked);

            Item(viewModel, WinBizImportExportItemType.Kostenkontenplan).IsChecked = true;
            Assert.True(child.IsEnabled);
        }

        [Fact]
        public void AfterDeactivationTheItemsNoLongerDependOnEachOther()
        {
            var viewModel = new WinBizImportDialogViewModel(0b1111110);
            viewModel.Activated();
            viewModel.Deactivated();

            Item(viewModel, WinBizImportExportItemType.Mehrwertsteuer).IsChecked = false;

            Assert.True(Item(viewModel, WinBizImportExportItemType.MehrwertsteuerAktivInaktiv).IsChecked);
        }
    }
}

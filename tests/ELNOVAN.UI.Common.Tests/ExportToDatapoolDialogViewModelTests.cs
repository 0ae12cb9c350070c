/*
 * Checks how the datapool export result dialog sums up each transfer (cash, WinBiz and DaldaRia).
 * Also checks how a single result item turns a web API result into a success flag and a localized
 * description.
 */
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.DataPool;
using ELNOVAN.Common.WinBiz;
using ELNOVAN.UI.Common.DialogService.ExportToDatapoolResultDialog;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.Model;
using Xunit;

namespace ELNOVAN.UI.Common.Tests
{
    public class ExportToDatapoolDialogViewModelTests
    {
        [Fact]
        public void SummaryListsEachTransferAndFailsWhenOneFailed()
        {
            var cash = new DataPoolExportResult { Successful = true };
            // The cash export succeeded, while WinBiz failed on its journal with
            // CanNotReadWinBizData.
            var winBiz = new WinBizDataPoolResult { Successful = false, JournalResult = new WebApiResult { Successful = false, ErrorCode = WinBizErrorCodes.CanNotReadWinBizData } };

            var viewModel = new ExportToDatapoolDialogViewModel(true, cash, isWinBizTransmitted: true, winBizResult: winBiz);

            // One failed transfer makes the whole export unsuccessful, even though the cash part
            // succeeded.
            Assert.False(viewModel.IsSuccessful);
            Assert.Equal(CommonLocalization.DataPoolExportNotSuccessful, viewModel.Description);
            Assert.True(viewModel.IsCashSuccessful);
            Assert.Equal(10, viewModel.CashResultItems.Count);
            Assert.Equal(6, viewModel.WinBizResultItems.Count);
            // The second WinBiz item carries the text for error code 905, the code that
            // CanNotReadWinBizData matches here.
            Assert.Equal(CommonLocalization.DataPoolExportErrorCode905, viewModel.WinBizResultItems[1].Description);
        }

        [Theory]
        [InlineData(100000, true)]
        [InlineData(0, false)]
        [InlineData(-1, false)]
        public void DaldaRiaCountsAsSentOnlyWithItsSuccessCode(int daldaRiaCode, bool successful)
        {
            // DaldaRia succeeds only with the code 100000, so 0 and -1 count as not sent. No cash
            // result is passed, since cash was not transmitted.
            var viewModel = new ExportToDatapoolDialogViewModel(false, null, isDaldaRiaTransmitted: true, daldaRiaResultCode: daldaRiaCode);

            Assert.Equal(successful, viewModel.IsSuccessful);
            Assert.Equal(successful, viewModel.DaldaRiaResultItems[0].IsSuccessful);
        }

        [Theory]
        [InlineData(true, null, true, "DataPoolExportItemSuccessful")]
        [InlineData(true, 100000, true, "DataPoolExportItemSuccessful")]
        [InlineData(false, 902, false, "DataPoolExportErrorCode902")]
        [InlineData(false, 12345, false, null)]
        public void ResultItemDescribesItsErrorCode(bool successful, int? errorCode, bool expectedSuccess, string expectedKey)
        {
            // A successful result gets the success text whatever its code. A failed one gets the
            // text for its code, and a code with no resource text gives a null description.
            var item = new ExportToDatapoolResultItem("Title", new WebApiResult { Successful = successful, ErrorCode = errorCode });

            Assert.Equal(expectedSuccess, item.IsSuccessful);
            // The expected text is looked up by resource key, so it follows the current UI culture
            // just as the item's description does.
            Assert.Equal(expectedKey == null ? null : CommonLocalization.ResourceManager.GetString(expectedKey), item.Description);
        }
    }
}

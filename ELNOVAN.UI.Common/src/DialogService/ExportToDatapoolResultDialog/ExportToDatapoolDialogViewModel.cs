/*
 * Builds the view model for the dialog that reports a data pool export. It turns up to four part
 * results into an overall verdict, localized texts and per-part row lists. All work happens in the
 * constructor: it computes the aggregate success from the flags and results, sets the titles from
 * localization, then fills each part's collection with one ExportToDatapoolResultItem row per
 * sub-result. Every property has a private setter, so after construction the object acts as a
 * snapshot; only the contents of the public collections could still change.
 */
namespace ELNOVAN.UI.Common.DialogService.ExportToDatapoolResultDialog
{
    using System.Collections.ObjectModel;

    using ELNOVAN.Common.Betriebsdaten;
    using ELNOVAN.Common.DataPool;
    using ELNOVAN.Common.WinBiz;
    using static ELNOVAN.UI.Common.Localization.CommonLocalization;
    using ELNOVAN.UI.Common.ViewModels;

    using Telerik.Windows.Data;

    /// <summary>
    /// Summary shown after sending data to the data pool. It has one expander and one item list per
    /// part: written inventories, WinBiz, DaldaRia and cash book.
    /// </summary>
    public class ExportToDatapoolDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// Each flag says whether that part was sent. Its result object may be null. DaldaRia has
        /// no result object, only an int code that defaults to -1, and only 100000 counts as
        /// success.
        /// </summary>
        public ExportToDatapoolDialogViewModel(
                                bool isCashTransmitted, DataPoolExportResult cashResult,
                                bool isInventoriesWritten = false, WriteInventoriesResult writeInventoriesResult = null,
                                bool isWinBizTransmitted = false, WinBizDataPoolResult winBizResult = null,
                                bool isDaldaRiaTransmitted = false, int daldaRiaResultCode = -1)
        {
            // A part lowers the verdict only if it was sent. A false flag ignores that part's
            // result entirely, while a true flag demands a non-null result whose Successful is
            // true. For example, cash sent with cashResult null gives false, since
            // null?.Successful == true is false. WinBiz not sent but passed a failed winBizResult
            // still allows true. DaldaRia compares its code instead, so the default -1 fails
            // whenever its flag is set.
            this.IsSuccessful =
                ((!isCashTransmitted || cashResult?.Successful == true)
                 && (!isInventoriesWritten || writeInventoriesResult?.Successful == true)
                 && (!isWinBizTransmitted || winBizResult?.Successful == true)
                 && (!isDaldaRiaTransmitted || daldaRiaResultCode == 100000));
            // The texts are read once from the statically imported localization members. The
            // Description choice depends on the verdict computed just above, so these lines must
            // stay after it.
            this.Title = DataPoolExportResultTitle;
            this.Description = this.IsSuccessful ? DataPoolExportSuccessful : DataPoolExportNotSuccessful;
            this.WriteInventoriesExpanderTitle = DataPoolWriteInventoriesDetails;
            this.WinBizExpanderTitle = DataPoolExportWinBizDetails;
            this.DaldaRiaExpanderTitle = DataPoolExportDaldaRiaDetails;
            this.CashExpanderTitle = DataPoolExportCashDetails;
            this.OkButtonLabel = Ok;
            // The flags are stored unchanged and kept apart from the per-part success properties.
            // A part can therefore be marked as sent yet have no rows, when its result object was
            // null.
            this.IsInventoriesWritten = isInventoriesWritten;
            this.IsCashTransmitted = isCashTransmitted;
            this.IsWinBizTransmitted = isWinBizTransmitted;
            this.IsDaldaRiaTransmitted = isDaldaRiaTransmitted;

            // Inventory rows depend on the result object, not on the flag. A result passed with
            // isInventoriesWritten false still fills the list and sets
            // IsWriteInventoriesSuccessful. A sent part with a null result leaves the list empty
            // and that property false. This section adds exactly one row.
            if (writeInventoriesResult != null)
            {
                this.IsWriteInventoriesSuccessful = writeInventoriesResult.Successful;
                var writeInventoriesResultTitle = new ExportToDatapoolResultItem(DataPoolWriteInventoriesResultTitle, writeInventoriesResult.WriteInventoryDataResult);
                this.WriteInventoriesResultItems.Add(writeInventoriesResultTitle);
            }
            // WinBiz adds six rows, always in this order: operational data, journal, cost journal,
            // nominal accounts, cost units and fixed assets. Each row takes its success and text
            // from its own sub-result; a null sub-result yields a row with only its title set.
            if (winBizResult != null)
            {
                this.IsWinBizSuccessful = winBizResult.Successful;
                var operationalDataResult = new ExportToDatapoolResultItem(DataPoolWinBizOperationalDataTitle, winBizResult.OperationalDataResult);
                var journalDataResult = new ExportToDatapoolResultItem(DataPoolWinBizJournalTitle, winBizResult.JournalResult);
                var costJournalDataResult = new ExportToDatapoolResultItem(DataPoolWinBizKostenJournalTitle, winBizResult.CostJournalResult);
                var nominalAccountsResult = new ExportToDatapoolResultItem(DataPoolWinBizNominalAccountsTitle, winBizResult.NominalAccountsResult);
                var costUnitsResult = new ExportToDatapoolResultItem(DataPoolWinBizCostUnitsTitle, winBizResult.CostUnitsResult);
                var fixedAssetsResult = new ExportToDatapoolResultItem(DataPoolWinBizFixedAssetsTitle, winBizResult.FixedAssetsResult);

                this.WinBizResultItems.Add(operationalDataResult);
                this.WinBizResultItems.Add(journalDataResult);
                this.WinBizResultItems.Add(costJournalDataResult);
                this.WinBizResultItems.Add(nominalAccountsResult);
                this.WinBizResultItems.Add(costUnitsResult);
                this.WinBizResultItems.Add(fixedAssetsResult);
            }

            // Cash adds ten rows in a fixed order, from operating data through demands inventory.
            // As with WinBiz, the part's own Successful sets IsCashSuccessful, and each row is
            // judged only from its sub-result.
            if (cashResult != null)
            {
                this.IsCashSuccessful = cashResult.Successful;
                var operationalDataResult = new ExportToDatapoolResultItem(DataPoolExportOperatingDataTitle, cashResult.WebApiResultOperationData);
                var globalDivisorResult = new ExportToDatapoolResultItem(DataPoolExportGlobalDivisorTitle, cashResult.WebApiResultGlobalDivisors);
                var areaResult = new ExportToDatapoolResultItem(DataPoolExportSurfaceTitle, cashResult.WebApiResultSurface);
                var areaDetailResult = new ExportToDatapoolResultItem(DataPoolExportSurfaceDetailsTitle, cashResult.WebApiResultSurfaceDetail);
                var divisorResult = new ExportToDatapoolResultItem(DataPoolExportDivisorTitle, cashResult.WebApiResultDivisors);
                var deliveryResult = new ExportToDatapoolResultItem(DataPoolExportDeliveryTitle, cashResult.WebApiResultDelivery);
                var plotDetailResult = new ExportToDatapoolResultItem(DataPoolExportPlotTitle, cashResult.WebApiResultPlotDetail);
                var animalInventoryResult = new ExportToDatapoolResultItem(DataPoolExportAnimalInventoryTitle, cashResult.WebApiResultAnimalInventory);
                var inventoryResult = new ExportToDatapoolResultItem(DataPoolExportStockTitle, cashResult.WebApiResultStocksInventory);
                var demandsInventoryResult = new ExportToDatapoolResultItem(DataPoolExportDemandsTitle, cashResult.WebApiResultDemandsInventory);

                this.CashResultItems.Add(operationalDataResult);
                this.CashResultItems.Add(globalDivisorResult);
                this.CashResultItems.Add(areaResult);
                this.CashResultItems.Add(areaDetailResult);
                this.CashResultItems.Add(divisorResult);
                this.CashResultItems.Add(deliveryResult);
                this.CashResultItems.Add(plotDetailResult);
                this.CashResultItems.Add(animalInventoryResult);
                this.CashResultItems.Add(inventoryResult);
                this.CashResultItems.Add(demandsInventoryResult);
            }

            // DaldaRia is keyed on its flag rather than on a result object. A WebApiResult is
            // built from the code so its row is shown and translated like the others.
            if (this.IsDaldaRiaTransmitted)
            {
                // Example: code 100000 gives a successful row, and the item also maps 100000 to
                // the success text. The default -1 with the flag set gives a failed row whose
                // description is looked up under DataPoolExportErrorCode-1.
                this.IsDaldaRiaSuccessful = daldaRiaResultCode == 100000;
                var daldaRiaResult = new ExportToDatapoolResultItem(DataPoolExportDaldaRiaTitle, new WebApiResult()
                                                                                {
                                                                                    Successful = this.IsDaldaRiaSuccessful,
                                                                                    ErrorCode = daldaRiaResultCode
                                                                                });
                this.DaldaRiaResultItems.Add(daldaRiaResult);
            }

        }

        /// <summary>
        /// Backing fields for the notifying properties below; each one is written only through its
        /// property's private setter.
        /// </summary>
        private string description;
        private bool isSuccessful;
        private bool isWriteInventoriesSuccessful;
        private bool isWinBizSuccessful;
        private bool isDaldaRiaSuccessful;
        private bool isCashSuccessful;
        private bool isInventoriesWritten;
        private bool isWinBizTransmitted;
        private bool isDaldaRiaTransmitted;
        private bool isCashTransmitted;
        private string title;
        private string writeInventoriesExpanderTitle;
        private string winBizExpanderTitle;
        private string daldaRiaExpanderTitle;
        private string cashExpanderTitle;
        private string okButtonLabel;
        /// <summary>
        /// The four row lists are created with the object and never replaced, so bindings to them
        /// stay attached. A list is empty for any part whose result object was missing, or, for
        /// DaldaRia, whose flag was false.
        /// </summary>
        public ObservableCollection<ExportToDatapoolResultItem> WriteInventoriesResultItems { get; } = new ObservableCollection<ExportToDatapoolResultItem>();
        public ObservableCollection<ExportToDatapoolResultItem> WinBizResultItems { get; } = new ObservableCollection<ExportToDatapoolResultItem>();
        public ObservableCollection<ExportToDatapoolResultItem> DaldaRiaResultItems { get; } = new ObservableCollection<ExportToDatapoolResultItem>();
        public ObservableCollection<ExportToDatapoolResultItem> CashResultItems { get; } = new ObservableCollection<ExportToDatapoolResultItem>();

        /// <summary>
        /// The aggregate verdict from the constructor, which also used it to choose between the
        /// success and the failure Description.
        /// </summary>
        public bool IsSuccessful
        {
            get { return this.isSuccessful; }
            private set { this.Set(ref this.isSuccessful, value); }
        }

        /// <summary>
        /// Per-part success is copied from that part's result object. It stays false when the
        /// object was null, whatever the transmitted flag says.
        /// </summary>
        public bool IsWriteInventoriesSuccessful
        {
            get { return this.isWriteInventoriesSuccessful; }
            private set { this.Set(ref this.isWriteInventoriesSuccessful, value); }
        }

        public bool IsWinBizSuccessful
        {
            get { return this.isWinBizSuccessful; }
            private set { this.Set(ref this.isWinBizSuccessful, value); }
        }

        /// <summary>
        /// Unlike the other parts, this comes from comparing the code with 100000, and it is set
        /// only when the DaldaRia flag is true.
        /// </summary>
        public bool IsDaldaRiaSuccessful
        {
            get { return this.isDaldaRiaSuccessful; }
            private set { this.Set(ref this.isDaldaRiaSuccessful, value); }
        }

        public bool IsCashSuccessful
        {
            get { return this.isCashSuccessful; }
            private set { this.Set(ref this.isCashSuccessful, value); }
        }

        /// <summary>
        /// The transmitted flags exactly as passed in; they do not imply that a result object or
        /// any rows exist.
        /// </summary>
        public bool IsInventoriesWritten
        {
            get { return this.isInventoriesWritten; }
            private set { this.Set(ref this.isInventoriesWritten, value); }
        }

        public bool IsWinBizTransmitted
        {
            get { return this.isWinBizTransmitted; }
            private set { this.Set(ref this.isWinBizTransmitted, value); }
        }

        public bool IsDaldaRiaTransmitted
        {
            get { return this.isDaldaRiaTransmitted; }
            private set { this.Set(ref this.isDaldaRiaTransmitted, value); }
        }

        public bool IsCashTransmitted
        {
            get { return this.isCashTransmitted; }
            private set { this.Set(ref this.isCashTransmitted, value); }
        }

        /// <summary>
        /// Localized texts for the window title, the summary line, the expander headers and the OK
        /// button, all assigned once in the constructor.
        /// </summary>
        public string Title
        {
            get { return this.title; }
            private set { this.Set(ref this.title, value); }
        }

        public string Description
        {
            get { return this.description; }
            private set { this.Set(ref this.description, value); }
        }

        public string WriteInventoriesExpanderTitle
        {
            get { return this.writeInventoriesExpanderTitle; }
            private set { this.Set(ref this.writeInventoriesExpanderTitle, value); }
        }

        public string WinBizExpanderTitle
        {
            get { return this.winBizExpanderTitle; }
            private set { this.Set(ref this.winBizExpanderTitle, value); }
        }

        public string DaldaRiaExpanderTitle
        {
            get { return this.daldaRiaExpanderTitle; }
            private set { this.Set(ref this.daldaRiaExpanderTitle, value); }
        }

        public string CashExpanderTitle
        {
            get { return this.cashExpanderTitle; }
            private set { this.Set(ref this.cashExpanderTitle, value); }
        }

        public string OkButtonLabel
        {
            get { return this.okButtonLabel; }
            private set { this.Set(ref this.okButtonLabel, value); }
        }
    }
}

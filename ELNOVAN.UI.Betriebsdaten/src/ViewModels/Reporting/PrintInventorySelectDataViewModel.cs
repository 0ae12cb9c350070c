/*
 * Lets the user choose inventory report sections, fetches the report for the fixed report type,
 * and hands it to the show-data view. Activated builds one checkable item per section enum value
 * with a localized label. It attaches to each item and to its own changes, and installs a single
 * Print menu entry; Deactivated detaches these handlers and empties the list. The select-all flag
 * and the item checks are kept in step through the isUpdateInProgress guard. PrintAsync checks the
 * selection and the data pool credentials before calling the remote service.
 */
namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Reporting
{
    #region

    using ELNOVAN.CP.Betriebsdaten;
    using ELNOVAN.CP.Management;
    using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;
    using ELNOVAN.Common.Localization;
    using ELNOVAN.UI.Betriebsdaten.Model.PrintInventory;
    using ELNOVAN.UI.Betriebsdaten.Localization;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.ViewModels;
    using log4net;
    using System;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.Threading.Tasks;
    using Telerik.Windows.Diagrams.Core;
    using System.Linq;
    using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
    #endregion

    public class PrintInventorySelectDataViewModel : BetriebsdatenViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Fields

        private PrintInventoryReportType reportType;

        private bool isAllChecked;

        /// <summary>
        /// Set while one side of the select-all sync updates the other, so the change notifications
        /// that result are not fed back into the same sync.
        /// </summary>
        private bool isUpdateInProgress;

        #endregion

        #region Properties

        public ObservableCollection<PrintInventoryTypeItem> AllPrintTypes { get; } = new ObservableCollection<PrintInventoryTypeItem>();

        #endregion

        #region Constructors and Destructors

        public PrintInventorySelectDataViewModel(BetriebsdatenViewModel betriebsdatenViewModel, PrintInventoryReportType reportType)
            : base(betriebsdatenViewModel)
        {
            // The report type is fixed for the life of this instance, because its setter is
            // private.
            this.ReportType = reportType;
        }

        #endregion

        #region Public Properties

        public PrintInventoryReportType ReportType
        {
            get
            {
                return this.reportType;
            }

            private set
            {
                this.Set(ref this.reportType, value);
            }
        }

        public bool IsAllChecked
        {
            get
            {
                return this.isAllChecked;
            }

            set
            {
                this.Set(ref this.isAllChecked, value);
            }
        }

        #endregion

        #region Public methods

        public override void Activated()
        {
            base.Activated();

            // Resets the select-all flag before the handler is attached, so this does not touch
            // the items.
            this.IsAllChecked = false;

            this.AllPrintTypes.Clear();

            // add items
            foreach (PrintInventorySection inventorySection in Enum.GetValues(typeof(PrintInventorySection)))
            {
                // The label resource key is "InventoryPrintType" followed by the enum member name.
                var printInventoryTypeItem = new PrintInventoryTypeItem(inventorySection, BetriebsdatenLocalization.ResourceManager.GetString($"InventoryPrintType{inventorySection}"));
                this.AllPrintTypes.Add(printInventoryTypeItem);
                printInventoryTypeItem.PropertyChanged += this.PrintItemOnPropertyChanged;
            }

            this.BetriebsdatenViewModel.Menu.Clear();
            // Replaces the whole menu with one Print entry that runs PrintAsync.
            this.BetriebsdatenViewModel.Menu.Add(new MenuViewModel(BetriebsdatenLocalization.Print, new RelayCommand(async p => await this.PrintAsync())));

            this.PropertyChanged += this.OnPropertyChanged;
        }

        public override void Deactivated()
        {
            base.Deactivated();
            this.PropertyChanged -= this.OnPropertyChanged;

            // Handlers are detached before the items are dropped, so old items no longer call back
            // into this view model.
            this.AllPrintTypes.ForEach(p => p.PropertyChanged -= this.PrintItemOnPropertyChanged);
            this.AllPrintTypes.Clear();
        }

        #endregion

        #region Private Methods

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Example: ticking select-all sets every item's IsChecked. Each item notification then
            // finds the guard set and skips recomputing IsAllChecked.
            if (e.PropertyName == nameof(IsAllChecked) && !this.isUpdateInProgress)
            {
                this.isUpdateInProgress = true;

                this.AllPrintTypes.ForEach(p => { p.IsChecked = this.IsAllChecked; });

                this.isUpdateInProgress = false;
            }
        }

        private void PrintItemOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PrintInventoryTypeItem.IsChecked) && !this.isUpdateInProgress)
            {
                this.isUpdateInProgress = true;

                // Example: with three sections, unticking one sets IsAllChecked to false without
                // touching the others. Ticking it again sets IsAllChecked back to true.
                this.IsAllChecked = this.AllPrintTypes.All(p => p.IsChecked);

                this.isUpdateInProgress = false;
            }
        }

        private async Task PrintAsync()
        {
            var checkedInventorySections = this.AllPrintTypes.Where(p => p.IsChecked).Select(p => p.PrintSection).ToList();
            // With nothing selected, the user is alerted and no request is made.
            if (!checkedInventorySections.Any())
            {
                DialogService.Current.Alert(BetriebsdatenLocalization.MissingInventoryType, BetriebsdatenLocalization.MissingInventoryTypeTitle);
                return;
            }

            try
            {
                // Both data pool settings must exist for the current user and have non-empty
                // values before the report is requested.
                var userSettings = new Management().GetUserSettings(SecurityUserCache.Current.UserID);
                var dataPoolUser = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolUser);
                var dataPoolPassword = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolPassword);

                if (dataPoolUser == null || string.IsNullOrEmpty(dataPoolUser.Value) || dataPoolPassword == null || string.IsNullOrEmpty(dataPoolPassword.Value))
                {
                    // Only the username is written to the log.
                    log.Warn($"{nameof(this.PrintAsync)} => Username and/or password has not been set for datapool. Username: {dataPoolUser?.Value}");
                    DialogService.Current.Alert(BetriebsdatenLocalization.DataPoolUserNotSetPrinting, BetriebsdatenLocalization.DataPoolUserNotSetTitle);
                    this.BetriebsdatenViewModel.IsBusy = false;
                    return;
                }

                // Busy is raised only after the checks pass. The finally block clears it on every
                // exit from the try, including the early return above and any exception.
                this.BetriebsdatenViewModel.IsBusy = true;

                var remoteClient = new Betriebsdaten();

                var reportData = await remoteClient.GetInventoryReportAsync(SecurityUserCache.Current, this.ReportType, checkedInventorySections);

                // The report bytes and type are set before the view type switches, so the
                // show-data view has them when it becomes active.
                this.BetriebsdatenViewModel.PrintInventoryShowDataViewModel.ReportData = reportData;
                this.BetriebsdatenViewModel.PrintInventoryShowDataViewModel.ReportType = this.ReportType;
                this.BetriebsdatenViewModel.BetriebsdatenViewType = BetriebsdatenViewType.PrintInventoryShowData;
            }
            catch (Exception e)
            {
                // Failures are only logged: no alert is shown and the view does not change.
                log.Warn($"{nameof(PrintInventorySelectDataViewModel)} => Exception occured while receiving report for type {this.ReportType}. Exception: {e.Message}, StackTrace: {e.StackTrace}");
            }
            finally
            {
                this.BetriebsdatenViewModel.IsBusy = false;
            }
        }

        #endregion
    }
}

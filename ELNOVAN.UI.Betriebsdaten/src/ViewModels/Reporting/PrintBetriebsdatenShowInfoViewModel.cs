/*
 * Offers a single print action on the operating-data info screen. On activation it replaces the
 * parent's shared menu with one Print entry. Running that entry first checks that the current user
 * has data pool credentials stored in their user settings. It then loads the company report and
 * hands it to the parent's print preview view model before switching the parent view to it. All
 * state it touches lives on the parent BetriebsdatenViewModel.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;
using ELNOVAN.Common.Betriebsdaten.Model.StockInventory;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using ELNOVAN.CP.Accounting;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Reporting
{
    public class PrintBetriebsdatenShowInfoViewModel :
        BetriebsdatenViewModelBase
    {
        #region fields

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private PrintInventoryReportType reportType;
        #endregion 

        #region constructor

        public PrintBetriebsdatenShowInfoViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
        }

        #endregion 

        #region methods

        public override void Activated()
        {
            base.Activated();

            // The menu belongs to the parent view model and is shared by its screens, so it is
            // cleared first; otherwise entries left by the previously active screen would stay
            // next to Print.
            BetriebsdatenViewModel.Menu.Clear();
            BetriebsdatenViewModel.Menu.Add(new MenuViewModel(BetriebsdatenLocalization.Print, 
                new RelayCommand(async p => await PrintAsync() )));
        }

        #region PrintAsync

        private async Task PrintAsync()
        {
            try
            {
                var settings = new Management().GetUserSettings(SecurityUserCache.Current.UserID);

                var usernameSetting = settings.Find(u => u.Key == UserSettingStrings.DataPoolUser);
                var passwordSetting = settings.Find(u => u.Key == UserSettingStrings.DataPoolPassword);

                // Both settings must exist and be non-empty. A setting that Find does not locate
                // (null) counts the same as an empty value.
                if (string.IsNullOrEmpty(usernameSetting?.Value) ||
                    string.IsNullOrEmpty(passwordSetting?.Value))
                {
                    // The password value itself never reaches the log; only *** is written when
                    // one is set.
                    log.Warn($"PrintAsync => Username and/or password has not been set for datapool. Username: {usernameSetting?.Value}, Password: {(string.IsNullOrEmpty(passwordSetting?.Value) ? string.Empty : "***")}");
                    DialogService.Current.Alert(BetriebsdatenLocalization.DataPoolUserNotSetPrinting,
                        BetriebsdatenLocalization.DataPoolUserNotSetTitle, false);
                    BetriebsdatenViewModel.IsBusy = false;
                    return;
                }

                BetriebsdatenViewModel.IsBusy = true;
                var reportData = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetCompanyReportAsync(SecurityUserCache.Current);

                // Data and report type go to the preview view model before the view type changes,
                // so the switch below shows an already filled screen.
                BetriebsdatenViewModel.PrintInventoryShowDataViewModel.ReportData = reportData;
                BetriebsdatenViewModel.PrintInventoryShowDataViewModel.ReportType = PrintInventoryReportType.ShowBetriebsdatenOverview;

                BetriebsdatenViewModel.BetriebsdatenViewType = BetriebsdatenViewType.PrintInventoryShowData;
            }
            catch (Exception exception)
            {
                // Failures are only logged: the user sees no dialog and stays on this screen, and
                // the finally block still clears the busy flag.
                log.Warn($"{nameof(PrintInventorySelectDataViewModel)} => Exception occured while receiving report for type {PrintInventoryReportType.ShowBetriebsdatenOverview}. Exception: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            finally
            {
                BetriebsdatenViewModel.IsBusy = false;
            }
        }
        

        #endregion 

        #endregion
    }
}

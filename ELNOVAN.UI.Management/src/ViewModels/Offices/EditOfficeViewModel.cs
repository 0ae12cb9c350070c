/*
 * Loads an existing office for editing. Activation first runs the base setup, which fills
 * AllWinBizInventoryBookingMethods, and then fetches the office selected in the offices overview
 * list on a BackgroundWorker, using the current security user. On completion the office becomes
 * EditOffice, and its stored booking method number is matched back to an enum entry for the
 * selection control.
 */
using System.Linq;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Windows.Controls.Data.PropertyGrid;

namespace ELNOVAN.UI.Management.ViewModels.Offices
{
    using System.ComponentModel;

    using ELNOVAN.Common;
    using ELNOVAN.Common.Enums;
    using ELNOVAN.Common.Management;
    using ELNOVAN.UI.Common;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.Extensions;
    using ELNOVAN.UI.Common.Localization;
    using ELNOVAN.UI.Management;
    using ELNOVAN.UI.Management.Commands;
    using ELNOVAN.UI.Management.Commands.Offices;
    using ELNOVAN.UI.Management.Localization;
    using ELNOVAN.UI.Management.ViewModels.Common;

    using log4net;

    public class EditOfficeViewModel : EditOfficeViewModelBase
    {
        public EditOfficeViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();

            ManagementViewModel.IsBusy = true;

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (sender, args) =>
                {
                    ELNOVAN.CP.Management.Management management = new CP.Management.Management();
                    // Runs off the UI thread and reads CurrentOffice at that moment; a null
                    // CurrentOffice or a throwing GetOffice ends up in args.Error rather than in a
                    // result.
                    args.Result = management.GetOffice(ManagementViewModel.OfficesOverviewListViewModel.CurrentOffice.OfficeID, SecurityUserCache.Current);
                };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
                {
                    // On error the office counts as missing, so the previous EditOffice stays and
                    // only the busy flag is cleared.
                    var office = args.Error == null ? args.Result as Office : null;
                    if (office != null)
                    {
                        EditOffice = office;

                        // If no entry matches, FirstOrDefault returns the enum's zero value, not
                        // null, because the list holds non-nullable values. The base class change
                        // handler then copies the selection back into the office.
                        this.SelectedWinBizInventoryBookingMethod =
                            this.AllWinBizInventoryBookingMethods.FirstOrDefault(
                                w => (int)w == office.WinBizInventoryBookingMethod);
                    }

                    ManagementViewModel.IsBusy = false;
                };
            backgroundWorker.RunWorkerAsync();
        }
    }
}

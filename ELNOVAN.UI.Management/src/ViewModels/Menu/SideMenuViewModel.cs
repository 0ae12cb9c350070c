/*
 * Builds the management side menu once, in the constructor, from the cached current user's roles
 * and the installation type. A top-level entry appears only when its visibility check passes. The
 * order of the Add calls sets the display order. Reports gets sub-entries filtered by further role
 * checks and starts collapsed. Owners, and any user of a VLFiles installation, also get two import
 * entries that carry their own commands. The visibility properties read SecurityUserCache.Current
 * on each call and return false when no user is cached. The menu is filled only at construction,
 * so a later role change does not alter it.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using ELNOVAN.Common.Enums;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Banking.Commands.Hausbank;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands;
using ELNOVAN.UI.Management.Commands.Betriebsdaten;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Management.ViewModels.Menu
{
    public partial class SideMenuViewModel : BaseViewModel
    {
        /// <summary>
        /// The collection is readonly and filled in place, so bound views see new items through
        /// collection-change notifications rather than through a property change.
        /// </summary>
        private readonly ObservableCollection<ManagementSideMenuItem> sideMenuItems = new ObservableCollection<ManagementSideMenuItem>();

        private ManagementViewModel managementViewModel;
        private ICommand switchManagementViewCommand;

        public SideMenuViewModel(ManagementViewModel managementViewModel)
        {
            this.ManagementViewModel = managementViewModel;
            // The view switch command starts with MainViewType.None.
            this.SwitchManagementViewCommand = new SwitchManagementViewCommand(managementViewModel, MainViewType.None);


            // Entries appear in this order: offices, users, user groups, clients, user alarms,
            // transitory postings, reports, then the two imports.
            if (this.IsMenuOfficesVisible)
            {
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.Offices, MainViewType.OfficesOverviewList));
            }
            if (this.IsMenuUsersVisible)
            {
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.Users, MainViewType.UsersOverviewList));
            }
            if (this.IsMenuUserGroupsVisible)
            {
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.UserGroups, MainViewType.UserGroupsOverview));
            }
            if (this.IsMenuMandantsVisible)
            {
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.Mandanten, MainViewType.MandantOverviewList));
            }
            if (this.IsMenuUserAlarmsVisible)
            {
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.UserAlarms, MainViewType.UserAlarmsOverview));
            }
            if (this.IsMenuTransitoryPostingsVisible)
            {
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.TransitoryPostings, MainViewType.TransitoryPostingsOverview));
            }
            if (this.IsMenuReportsVisible)
            {
                // The Reports entry is created with MainViewType.None and no command. Its
                // sub-entries carry the report views.
                var item = new ManagementSideMenuItem(managementViewModel, ManagementLocalization.Reports, MainViewType.None);
                // The office report and, further down, the invoice and overview reports need the
                // Owner role.
                if (SecurityUserCache.Current.CheckAccess(Role.Owner))
                {
                    item.SubItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.ReportOffices, MainViewType.OfficesOverviewReporting));
                }
                // The user and client reports reuse the top-level visibility checks, so each
                // report appears only alongside its list.
                if (this.IsMenuUsersVisible)
                {
                    item.SubItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.ReportUsers, MainViewType.UsersOverviewReporting));
                }
                if (this.IsMenuMandantsVisible)
                {
                    item.SubItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.ReportMandants, MainViewType.MandantsOverviewReporting));
                } 
                // The module usage report checks Owner and Agency, the same roles used by the
                // office and user group entries.
                if (SecurityUserCache.Current.CheckAccess(Role.Owner, Role.Agency))
                {
                    item.SubItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.ReportUserModuleUsages, MainViewType.AppsUsagesReporting));
                }

                if (SecurityUserCache.Current.CheckAccess(Role.Owner))
                {
                    item.SubItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.TreuhandstelleAppsUsageInvoiceReporting, MainViewType.TreuhandstelleAppsUsageInvoiceReporting));
                    item.SubItems.Add(new ManagementSideMenuItem(managementViewModel, ManagementLocalization.ManagementOverviewReport, MainViewType.ManagementOverviewReporting));
                }

                // Reports starts collapsed.
                item.IsExpanded = false;
                this.SideMenuItems.Add(item);
            }

            // Either condition alone is enough for the two import entries.
            if (SecurityUserCache.Current.CheckAccess(Role.Owner) || SecurityUserCache.InstallationType == InstallationType.VLFiles)
            {
                // These entries pass a command as a fourth argument and use MainViewType.None.
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel,
                    ManagementLocalization.MenuImportBankenstamm, MainViewType.None,
                    new UpdateBankenstammCommand(managementViewModel)));
                this.SideMenuItems.Add(new ManagementSideMenuItem(managementViewModel,
                    ManagementLocalization.MenuImportAtShared, MainViewType.None,
                    new ImportAtSharedCommand(managementViewModel)));
            }
        }

        public ManagementViewModel ManagementViewModel
        {
            get { return this.managementViewModel; }
            // The setter is private, so only the constructor assigns it. Set raises the change
            // notification.
            private set { Set(() => this.ManagementViewModel, ref this.managementViewModel, value); }
        }

        public ObservableCollection<ManagementSideMenuItem> SideMenuItems
        {
            get { return this.sideMenuItems; }
        }

        public bool IsMenuOfficesVisible
        {
            // Offices, user groups and user alarms use the same Owner/Agency check.
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Owner, Role.Agency); }
        }

        public bool IsMenuUserGroupsVisible
        {
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Owner, Role.Agency); }
        }

        public bool IsMenuUserAlarmsVisible
        {
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Owner, Role.Agency); }
        }

        public bool IsMenuTransitoryPostingsVisible
        {
            // Transitory postings checks only the Agency role.
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Agency); }
        }

        public ICommand SwitchManagementViewCommand
        {
            get { return this.switchManagementViewCommand; }
            set
            {
                Set(() => SwitchManagementViewCommand, ref this.switchManagementViewCommand, value);
            }
        }

    }
}

/*
 * Lists offices and keeps the context menu matched to the selected office and the user's rights.
 * Activated starts loading offices, rebuilds the menu with New for Owners, and runs a
 * BackgroundWorker that reads the Taltanor import licence from the user settings. When that worker
 * completes, it records the result and, if the licence is held, tries to add the import menu. The
 * constructor subscribes to the view model's own PropertyChanged: selecting an office adds Edit,
 * Delete and the import menu, and clearing the selection removes them. AddImportMenu removes the
 * old import entry before adding a new one, so there is never more than one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Resources;
using ELNOVAN.CP.Management;

using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands;
using ELNOVAN.UI.Management.Commands.Offices;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;

namespace ELNOVAN.UI.Management.ViewModels.Offices
{
    public class OfficesOverviewListViewModel : ManagementViewModelBase
    {
        #region variables

        private Office currentOffice;
        /// <summary>
        /// The list is readonly and filled in place through its collection notifications.
        /// LoadOfficesCommand receives this view model to do that.
        /// </summary>
        private readonly ObservableCollection<Office> officesList = new ObservableCollection<Office>();

        /// <summary>
        /// Holds the result of the last licence check. It stays false until a worker first
        /// completes.
        /// </summary>
        private bool hasTaltanorModule;
        private ICommand loadOfficesCommand;

        #endregion variables

        #region constructors

        public OfficesOverviewListViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
            this.LoadOfficesCommand = new LoadOfficesCommand(this);
            // The subscription is made in the constructor, so selection changes update the menu
            // even before the first Activated.
            PropertyChanged += this.OnPropertyChanged;
        }

        #endregion constructors

        #region properties

        public ObservableCollection<Office> OfficesList
        {
            get { return this.officesList; }
        }

        public Office CurrentOffice
        {
            get { return this.currentOffice; }
            set
            {
                Set(() => CurrentOffice, ref this.currentOffice, value);
            }
        }

        #region IsMenu

        public bool IsMenuNewOfficeVisible
        {
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Owner); }
        }

        public bool IsMenuDeleteOfficeVisible
        {
            get { return (SecurityUserCache.Current != null) && SecurityUserCache.Current.CheckAccess(Role.Owner); }
        }

        #endregion

        public ICommand LoadOfficesCommand
        {
            get { return this.loadOfficesCommand; }
            private set
            {
                Set(() => LoadOfficesCommand, ref this.loadOfficesCommand, value);
            }
        }

        
#endregion properties
        #region overrides

        #region overrides of BaseViewModel

        public override void Activated()
        {
            base.Activated();

            // Offices load before the menu is rebuilt, but the load does not wait for the Taltanor
            // licence check below.
            LoadOfficesCommand.Execute(null);

            SecurityUserCache.Current.CurrentActionName = ManagementLocalization.Offices;

            #region Menu

            // Clearing drops every entry, including Edit, Delete and the import menu, so only
            // entries added below or by later selection changes remain.
            this.ManagementViewModel.Menu.Clear();

            if (ManagementViewModel.Menu.ToList().All(m => m.Header != ManagementLocalization.New))
            {
                if (this.IsMenuNewOfficeVisible)
                {
                    this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.New, new SwitchManagementViewCommand(this.ManagementViewModel, MainViewType.CreateOfficeView)));
                }
            }
            #endregion

            // DoWork runs on a pool thread. RunWorkerCompleted is raised through the
            // synchronization context that was current at RunWorkerAsync, which is where the menu
            // is changed.
            var hasTaltanorAccessBackgroundWorker = new BackgroundWorker();
            hasTaltanorAccessBackgroundWorker.DoWork += (sender, args) =>
            {
                var management = new CP.Management.Management();
                var settings = management.GetUserSettings(SecurityUserCache.Current.UserID);
                // The setting is looked up by the name of the licence enum value and read as a
                // bool.
                args.Result = settings.GetUserSetting<bool>(UserLicenseType.LicenseTaltanorFakturaImport.ToString());
            };
            hasTaltanorAccessBackgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                // A null or non-bool result counts as no licence.
                if (args.Result is bool && (bool)args.Result)
                {
                    hasTaltanorModule = true;
                    // If no office is selected yet, AddImportMenu adds nothing. The menu then
                    // appears once an office is selected.
                    AddImportMenu();
                }
                else
                {
                    hasTaltanorModule = false;
                }
            };
            hasTaltanorAccessBackgroundWorker.RunWorkerAsync();
        }

        #endregion overrides of BaseViewModel

        #endregion overrides

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName(() => CurrentOffice))
            {
                if (CurrentOffice != null)
                {
                    // Edit and Delete are checked by header before being added, because each new
                    // selection raises this handler again.
                    if (ManagementViewModel.Menu.ToList().All(m => m.Header != ManagementLocalization.Edit))
                    {
                        ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Edit, new SwitchManagementViewCommand(this.ManagementViewModel, MainViewType.EditOfficeView)));
                    }
                    // Delete is offered only to Owners, while Edit is offered whenever an office
                    // is selected.
                    if (IsMenuDeleteOfficeVisible)
                    {
                        if (ManagementViewModel.Menu.ToList().All(m => m.Header != ManagementLocalization.Delete))
                        {
                            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Delete, new DeleteOfficeCommand(this)));
                        }
                    }
                    // This uses hasTaltanorModule as it stands now, which may still be false or
                    // left over from an earlier activation if the worker has not finished.
                    AddImportMenu();
                }
                else
                {
                    // Clearing the selection removes Edit, Delete and the import menu, and leaves
                    // New in place.
                    ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.Edit));
                    ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.Delete));
                    ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.ImportUmkontierungsschemaMenu));
                }
            }
        }

        /// <summary>
        /// The import menu needs a selected office, because both commands capture its OfficeID when
        /// they are created. Switching offices builds the entry anew for the office now selected.
        /// </summary>
        private void AddImportMenu()
        {
            ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.ToList().Find(m => m.Header == ManagementLocalization.ImportUmkontierungsschemaMenu));
            // With no selected office, the stale entry is removed and nothing new is added.
            if (CurrentOffice != null)
            {
                // A Taltanor licence or the Owner role passes this first gate, but the Agency
                // check below must also succeed.
                if (this.hasTaltanorModule || SecurityUserCache.Current.CheckAccess(Role.Owner))
                {
                    // Example: an Owner without the licence passes the first check but still gets
                    // no import menu unless this Agency check succeeds.
                    if (SecurityUserCache.Current.CheckAccess(Role.Agency))
                    {
                        // The parent entry has no command and only groups the two sub-entries.
                        var createUpdateMenu = new MenuViewModel(ManagementLocalization.ImportUmkontierungsschemaMenu, null);
                        createUpdateMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.ImportUmkontierungsschema,
                            new ImportCommand(this.ManagementViewModel, this.CurrentOffice.OfficeID)));
                        // Restoring defaults uses the same ImportCommand for the current office,
                        // with CommonResources.TaltanorDefaults as its last argument and two nulls
                        // in between.
                        createUpdateMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.RestoreTaltanorDefaults,
                            new ImportCommand(this.ManagementViewModel, this.CurrentOffice.OfficeID, null, null,
                                                CommonResources.TaltanorDefaults)));
                        // The import menu is added last, after any Edit and Delete entries.
                        this.ManagementViewModel.Menu.Add(createUpdateMenu);
                    }
                }
            }
        }
    }
}

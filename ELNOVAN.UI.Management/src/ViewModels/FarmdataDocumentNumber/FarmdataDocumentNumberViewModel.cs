/*
 * Lets a user view and save the farmdata document number setting. On activation the view model
 * first awaits loading the current value for the cached security user into FarmdataDocumentNumber.
 * It then rebuilds the shared menu with Save and Cancel entries. Save sends the bound object back
 * through the Management class, replaces the property with whatever comes back and reports the
 * outcome in a dialog. ManagementViewModel.IsBusy stays set while the save call runs.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;
using log4net;

namespace ELNOVAN.UI.Management.ViewModels.FarmdataDocumentNumber
{
    /// <summary>
    /// Farmdata document number view model
    /// </summary>
    public class FarmdataDocumentNumberViewModel : ManagementViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ELNOVAN.Common.Management.FarmdataDocumentNumber farmdataDocumentNumber;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FarmdataDocumentNumberViewModel"/> class.
        /// </summary>
        /// <param name="managementViewModel">Management view model</param>
        public FarmdataDocumentNumberViewModel(ManagementViewModel managementViewModel): base(managementViewModel)
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets farmdata document number
        /// </summary>
        public ELNOVAN.Common.Management.FarmdataDocumentNumber FarmdataDocumentNumber
        {
            get => farmdataDocumentNumber;
            // Assigns through the base class's Set so that bindings are told of the new value. The
            // load and save methods both assign through this property rather than the field, so
            // the view refreshes after each.
            set => Set(ref farmdataDocumentNumber, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Is called when view was activated
        /// </summary>
        public override async void Activated()
        {
            base.Activated();

            // The menu is cleared and rebuilt only after loading finishes, so until then the
            // entries from the previously shown view stay in the menu.
            await LoadFarmdataDocumentNumberAsync();

            // Set menu
            ManagementViewModel.Menu.Clear();

            // Save runs the async save from inside the command. Cancel only switches the main view
            // to the mandant overview list and sends nothing to the Management class, so edits are
            // not saved.
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Save,
                new RelayCommand(async p => { await SaveFarmdataDocumentNumberAsync(); })));

            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Cancel,
                new RelayCommand(p => { ManagementViewModel.MainView = MainViewType.MandantOverviewList; })));
        }

        #endregion

        #region Private Methods

        private async Task LoadFarmdataDocumentNumberAsync()
        {
            // Set farmdata document number
            FarmdataDocumentNumber = await new ELNOVAN.CP.Management.Management().GetFarmdataDocumentNumberAsync(SecurityUserCache.Current);
        }

        private async Task SaveFarmdataDocumentNumberAsync()
        {
            // IsBusy is set inside the try so that the finally block clears it on success, on a
            // reported failure and on an exception alike.
            try
            {
                // Set is busy
                ManagementViewModel.IsBusy = true;

                // Create instance of Management class
                ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();

                log.Info("Start to save farmdata document number.");

                // Save farmdata document number
                ELNOVAN.Common.Management.FarmdataDocumentNumber tempFarmdataDocumentNumber = await management.SaveFarmdataDocumentNumberAsync(SecurityUserCache.Current, FarmdataDocumentNumber);

                log.Info($"Finished to save farmdata document number. Success: {tempFarmdataDocumentNumber?.HasErrors}");

                // Set farmdata document number
                FarmdataDocumentNumber = tempFarmdataDocumentNumber;

                // Is farmdata document number successfully saved
                if (FarmdataDocumentNumber?.HasErrors == false)
                {
                    // Only a returned object whose HasErrors is exactly false counts as success. A
                    // null result gives null == false, which is false, so it falls through to the
                    // failure alert below.
                    DialogService.Current.Alert(ManagementLocalization.FarmdataDocumentNumberSuccessfullySaved, ManagementLocalization.FarmdataDocumentNumberSuccessfullySavedTitle);
                 }
                else
                {
                    DialogService.Current.Alert(ManagementLocalization.FarmdataDocumentNumberFailedToSave, ManagementLocalization.FarmdataDocumentNumberFailedToSaveTitle);
                }
            }
            catch (Exception ex)
            {
                // An exception from the save is logged with its message and stack trace and shown
                // with the same failure alert as a save that returned errors, so it does not leave
                // the command.
                log.Warn("Failed to save farmdata document number. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);

                DialogService.Current.Alert(ManagementLocalization.FarmdataDocumentNumberFailedToSave, ManagementLocalization.FarmdataDocumentNumberFailedToSaveTitle);
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }

        #endregion
    }
}

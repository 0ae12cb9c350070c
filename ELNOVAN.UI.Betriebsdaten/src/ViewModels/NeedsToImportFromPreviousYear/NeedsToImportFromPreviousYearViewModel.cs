/*
 * Shows that the current year's farm data still has to be imported from the previous year, and
 * runs that import. Activation empties the side and top menus, fills the description and adds an
 * inventory menu whose one sub-item starts the import. The import reads the mandant settings on a
 * worker thread and lets the user pick items in a dialog. It then copies those items from the
 * previous year into the current one, rebuilds the main menu and reports the outcome. The parent's
 * busy flag is held for the whole import.
 */
using System;
using System.Threading.Tasks;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.NeedsToImportFromPreviousYear
{
    public class NeedsToImportFromPreviousYearViewModel : BetriebsdatenViewModelBase
    {
        #region Constructors

        public NeedsToImportFromPreviousYearViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
        }

        #endregion


        #region Fields

        private string description;

        #endregion


        #region Properties

        public string Description
        {
            get { return description; }
            // The setter is private; Set raises the change notification the view binds to.
            private set { Set(ref description, value); }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Diese Methode initialisiert bestimmten Code, wenn ein Ereignis eintritt.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            // SideMenu
            BetriebsdatenViewModel.SideMenuViewModel.SideMenuItems.Clear();

            // TopMenu
            BetriebsdatenViewModel.Menu.Clear();

            // The placeholder gets CurrentYear - 1, the same source year that
            // ImportFromLastYearAsync copies from.
            Description = string.Format(BetriebsdatenLocalization.NeedsToImportText, SecurityUserCache.Current.CurrentYear - 1);

            var inventoryMenu = new MenuViewModel(BetriebsdatenLocalization.InventoryMenu);

            // CanExecute always returns true, so the item is always enabled; exceptions inside the
            // import are caught there and not passed to the command.
            inventoryMenu.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.ImportFromLastYear,
                new RelayCommand(async p => await ImportFromLastYearAsync(), p => true)));

            BetriebsdatenViewModel.Menu.Add(inventoryMenu);
        }

        /// <summary>
        /// Diese Methode hebt die Initialisierung des Codes, der im Activated-Ereignis initialisiert worden ist, auf (wenn nötig).
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            BetriebsdatenViewModel.Menu.Clear();
        }

        /// <summary>
        /// Diese Methode kopiert die Daten aus dem vorherigen Wirtschaftsjahr in das neue Wirtschaftsjahr.
        /// </summary>
        private async Task ImportFromLastYearAsync()
        {
            // IsBusy is reset in the finally block, even if an await below throws.
            BetriebsdatenViewModel.IsBusy = true;

            try
            {
                var management = new Management();
                var mandantSettings = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current));

                var copyHandler = new CP.Betriebsdaten.Betriebsdaten();
                // The dialog is shown synchronously; if it is not Successful, for example when
                // cancelled, nothing is copied and no alert appears.
                var importResult = DialogService.Current.ShowImportFromFinalInventoryDialog(mandantSettings);

                if (importResult.Successful)
                {
                    var copyResult = await copyHandler.CopyDataAsync(SecurityUserCache.Current, importResult.SelectedItems, SecurityUserCache.Current.CurrentYear - 1, SecurityUserCache.Current.CurrentYear);

                    // The main menu is rebuilt whether the copy succeeded or not, and before the
                    // user sees the result alert.
                    await BetriebsdatenViewModel.InitMenuAsync();

                    if (copyResult)
                    {
                        DialogService.Current.Alert(BetriebsdatenLocalization.CopyInventoryDataSuccessful, BetriebsdatenLocalization.CopyInventoryDataSuccessfulTitle);
                        // Only a successful copy leaves this view; on failure the user stays here
                        // and can retry.
                        BetriebsdatenViewModel.BetriebsdatenViewType = BetriebsdatenViewType.GeneralInformation;
                    }
                    else
                    {
                        DialogService.Current.Alert(BetriebsdatenLocalization.CopyInventoryDataUnsuccessful, BetriebsdatenLocalization.CopyInventoryDataUnsuccessfulTitle);
                    }
                }
            }
            catch (Exception)
            {
                // An exception from the settings read, dialog, copy or menu rebuild shows the same
                // alert as a false copy result.
                DialogService.Current.Alert(BetriebsdatenLocalization.CopyInventoryDataUnsuccessful, BetriebsdatenLocalization.CopyInventoryDataUnsuccessfulTitle);
            }
            finally
            {
                BetriebsdatenViewModel.IsBusy = false;
            }
        }

        #endregion
    }
}

/*
 * Deletes the inventory entry selected in an IDeleteableInventoryViewModel. The user first
 * confirms, then CanExecute is checked again, which requires a selected entry and unlocked farm
 * data. The service deletes the entry. If it returns true, the view model reloads its list; if it
 * returns false, a warning is logged and the user is alerted. Exceptions are only logged, and the
 * busy flag is cleared in every case once the deletion has started.
 */
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using log4net;
using System;
using System.Reflection;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Common
{
    public class DeleteInventoryItemCommand : BaseLockableAsyncCommand
    {
        #region Fields

        /// <summary>
        /// The logger is named after the declaring type, found through reflection at type
        /// initialisation.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IDeleteableInventoryViewModel viewModel;
        /// <summary>
        /// Set by the confirmation dialog on every run and read only within that same run.
        /// </summary>
        private bool shouldDelete;

        #endregion Fields

        #region Constructors

        public DeleteInventoryItemCommand(IDeleteableInventoryViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        #endregion Constructors

        #region Other Members

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.SelectedInventoryItem != null && base.CanExecute(parameter);
        }

        public async override System.Threading.Tasks.Task ExecuteAsync(object parameter)
        {
            // The confirmation is asked before CanExecute is checked again; the deletion runs only
            // if both hold.
            shouldDelete = DialogService.Current.Confirm(BetriebsdatenLocalization.DeleteInventoryItemDescription, BetriebsdatenLocalization.DeleteInventoryItemTitle);

            if (CanExecute(parameter) && shouldDelete)
            {
                var service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
                viewModel.BetriebsdatenViewModel.IsBusy = true;
                try
                {
                    // The entry id is read with a null-conditional access, so a null selection
                    // logs an empty id instead of throwing.
                    log.Debug(String.Format("{0} => Start to delete inventory entry {1} by user {2} ({3})",
                        "DeleteInventoryItemCommand",
                        viewModel.SelectedInventoryItem?.InventarID,
                        SecurityUserCache.Current.UserName, SecurityUserCache.Current.UserID));
                    var result = await service.DeleteInventarEntryAsync(SecurityUserCache.Current, viewModel.SelectedInventoryItem);
                    log.Debug(String.Format("{0} => Finished deleting inventory entry {1} by user {2} ({3}). Result: {4}",
                        "DeleteInventoryItemCommand",
                        viewModel.SelectedInventoryItem?.InventarID,
                        SecurityUserCache.Current.UserName, SecurityUserCache.Current.UserID, result));
                    if (result)
                    {
                        log.Debug("DeleteInventoryItemCommand => Start loading inventory list async");
                        // The list is reloaded only after a successful deletion, so the overview
                        // no longer shows the deleted entry.
                        await viewModel.LoadInventoryListAsync();
                        log.Debug("DeleteInventoryItemCommand => Finished loading inventory list async");
                    }
                    else
                    {
                        log.Warn(String.Format("{0} => Failed to delete inventory entry {1} by user {2} ({3})",
                        "DeleteInventoryItemCommand",
                        viewModel.SelectedInventoryItem?.InventarID,
                        SecurityUserCache.Current.UserName, SecurityUserCache.Current.UserID));
                        DialogService.Current.Alert(BetriebsdatenLocalization.DeleteInventoryItemFailedDescription, BetriebsdatenLocalization.DeleteInventoryItemFailedTitle);
                    }
                }
                catch (Exception ex)
                {
                    // An exception from the deletion or the reload is logged as a warning only; no
                    // dialog is shown to the user.
                    log.Warn("DeleteInventoryItemCommand => Deleting an inventory entry failed with an exception. Message: " +
                        ex.Message + ", StackTrace: " + ex.StackTrace);
                }
                finally
                {
                    log.Debug("DeleteInventoryItemCommand => Stopping is busy indicator");
                    // This runs after success, failure or an exception, so the busy indicator
                    // never stays on after a deletion attempt.
                    viewModel.BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        #endregion Other Members
    }
}

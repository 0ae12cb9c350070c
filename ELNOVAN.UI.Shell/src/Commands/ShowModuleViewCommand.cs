/*
 * Switching runs in two phases. ExecuteAsync validates the target, records app usage and asks the
 * current module's main view model to deactivate. OldViewModelDeactivationCompleted then selects
 * and activates the new module, once that deactivation reports success.
 * BusyContentViewModel.IsBusy brackets the work. The main menu is collapsed after every run that
 * is not stopped by a validation alert.
 */
using System;
using System.Windows.Input;

using ELNOVAN.CP.Management;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Shell.ViewModels;
using ELNOVAN.UI.Shell.Localization;

namespace ELNOVAN.UI.Shell.Commands
{
    /// <summary>
    /// Switches the shell to another module, validating mandant and account data first for every
    /// module except AppManagement.
    /// </summary>
    public class ShowModuleViewCommand : BaseAsyncCommand
    {
        private ModuleViewModel _moduleViewModel;
        private MainWindowViewModel _mainWindowViewModel;

        public ShowModuleViewCommand(MainWindowViewModel mainWindowViewModel, ModuleViewModel moduleViewModel)
        {
            this._mainWindowViewModel = mainWindowViewModel;
            this._moduleViewModel = moduleViewModel;
        }

        /// <summary>
        /// Forwards to CommandManager.RequerySuggested, so WPF rechecks CanExecute on its usual
        /// input and focus triggers.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// If the deactivation reports failure, SelectedModule stays unchanged and no module is
        /// activated.
        /// </summary>
        private async void OldViewModelDeactivationCompleted(object sender, CompletedEventArgs e)
        {
            var viewModel = sender as BaseViewModel;
            if (viewModel != null)
            {
                // The handler detaches itself, so each deactivation of this view model triggers at
                // most one switch.
                viewModel.DeactivationCompleted -= OldViewModelDeactivationCompleted;
            }

            if (e.Success)
            {
                // The selection changes only after the old view model has finished deactivating;
                // ActivateAsync is skipped when the new entry has no Module.
                this._mainWindowViewModel.SelectedModule = this._moduleViewModel;
                if (this._mainWindowViewModel.SelectedModule != null && this._mainWindowViewModel.SelectedModule.Module != null)
                    await this._mainWindowViewModel.SelectedModule.Module.ActivateAsync();
            }
        }

        public async override System.Threading.Tasks.Task ExecuteAsync(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // A switch happens only when the current module has a main view model and the
                // target's title differs. Choosing the current module goes straight to collapsing
                // the menu.
                if (this._mainWindowViewModel.SelectedModule.Module != null && this._mainWindowViewModel.SelectedModule.Module.MainViewModel != null && this._moduleViewModel.Module.ModuleTitle != this._mainWindowViewModel.SelectedModule.Module.ModuleTitle)
                {
                    try
                    {
                        this._mainWindowViewModel.BusyContentViewModel.IsBusy = true;

                        if (this._moduleViewModel.Module.ModuleID != AppIdentification.AppManagement)
                        {
                            // AppManagement needs no mandant; every other module requires a selected
                            // mandant in the session.
                            if (SecurityUserCache.Current == null || SecurityUserCache.Current.CurrentMandant == null)
                            {
                                DialogService.Current.Alert(ShellLocalization.MissingSelectedMandantDescription, ShellLocalization.MissingSelectedMandantTitle);
                                this._mainWindowViewModel.BusyContentViewModel.IsBusy = false;
                                return;
                            }

                            // Modules other than AppManagement stay closed until accounts have been
                            // imported for the mandant, using the count cached at login.
                            if (SecurityUserCache.Current == null || SecurityUserCache.Current.AccountCount <= 0)
                            {
                                // CurrentMandant cannot be null here, because the mandant check
                                // above returns first in that case.
                                DialogService.Current.Alert(String.Format(ShellLocalization.ImportAccountsFirstDescription, SecurityUserCache.Current.CurrentMandant.MandantNumber), ShellLocalization.ImportAccountsFirstTitle);
                                this._mainWindowViewModel.BusyContentViewModel.IsBusy = false;
                                return;
                            }

                            var management = new ELNOVAN.CP.Management.Management();
                            // The mandant is reloaded from the server on a worker task to confirm
                            // that it still exists; the loaded object is only tested for null and
                            // is not stored.
                            var mandant = await System.Threading.Tasks.Task.Run(() => management.GetMandant(SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current));
                            if (mandant == null)
                            {
                                DialogService.Current.Alert(ShellLocalization.SelectedMandantDoesNotExists, ShellLocalization.SelectedMandantDoesNotExistsTitle);
                                this._mainWindowViewModel.BusyContentViewModel.IsBusy = false;
                                return;
                            }
                            // Usage is recorded before the old module deactivates, so it counts
                            // even when that deactivation later fails.
                            await management.IncrementAppsUsageAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandant, this._moduleViewModel.Module.ModuleID);
                        }

                        var oldViewModel = this._mainWindowViewModel.SelectedModule.Module.MainViewModel;
                        // Removing the handler before adding it keeps exactly one subscription
                        // when the same view model is deactivated again.
                        oldViewModel.DeactivationCompleted -= OldViewModelDeactivationCompleted;
                        oldViewModel.DeactivationCompleted += OldViewModelDeactivationCompleted;
                        // The switch finishes in OldViewModelDeactivationCompleted, once this view
                        // model raises DeactivationCompleted.
                        oldViewModel.Deactivated();
                    }
                    finally
                    {
                        // Busy stays on only when switching to AppCash; for every other module it is
                        // cleared here, and the early returns have cleared it already.
                        this._mainWindowViewModel.BusyContentViewModel.IsBusy &= _moduleViewModel.Module.ModuleID == AppIdentification.AppCash;
                    }
                }
                // Reached after a switch request or when the target is already current, but not
                // after a validation alert, since those paths return first.
                this._mainWindowViewModel.IsMenuVisible = System.Windows.Visibility.Collapsed;
            }
        }

        public override bool CanExecute(object parameter)
        {
            // Only the constructor arguments are checked here; the selected-module conditions are
            // tested inside ExecuteAsync.
            return this._mainWindowViewModel != null && this._moduleViewModel != null;
        }
    }
}

namespace ELNOVAN.UI.Banking.Commands.Hausbank
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using ELNOVAN.Common;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Banking.ViewModels.Hausbank;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;


    /// <summary>
    /// The delete hausbank command.
    /// </summary>
    public class DeleteHausbankCommand : BaseBackgroundWorkerCommand
    {
        /// <summary>
        /// The view model
        /// </summary>
        private readonly HausbankOverviewViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteHausbankCommand" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public DeleteHausbankCommand(HausbankOverviewViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Befores the execute.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void BeforeExecute(object parameter)
        {
            // A house bank that is already in use is never deleted; instead it toggles between
            // deactivated and active, so the dialog asks to reactivate or deactivate rather than
            // remove.
            if (viewModel.CurrentHausbank.UsedCount > 0)
            {
                if (viewModel.CurrentHausbank.Deactivated)
                {
                    ShouldStop = !DialogService.Current.Confirm(
                        string.Format(BankingLocalization.ConfirmHausbankReactivation, viewModel.CurrentHausbank.Kurzbezeichnung),
                        BankingLocalization.ReactivateHausbankTitle,
                        BankingLocalization.Reactivate,
                        BankingLocalization.CancelLower,
                        true);
                }
                else
                {
                    ShouldStop = !DialogService.Current.Confirm(
                    string.Format(BankingLocalization.ConfirmHausbankDeactivation, viewModel.CurrentHausbank.Kurzbezeichnung),
                    BankingLocalization.DeactivateHausbankTitle,
                    BankingLocalization.Deactivate,
                    BankingLocalization.CancelLower,
                    true);
                }
            }
            else
            {
                ShouldStop = !DialogService.Current.Confirm(
                    string.Format(BankingLocalization.ConfirmHausbankRemoval, viewModel.CurrentHausbank.Kurzbezeichnung),
                    BankingLocalization.DeleteHausbankTitle,
                    BankingLocalization.DeleteLower,
                    BankingLocalization.CancelLower,
                    true);
            }

            // Busy is only raised when the user confirmed; a cancelled dialog leaves the view
            // untouched.
            if (!ShouldStop)
            {
                this.viewModel.BankingViewModel.IsBusy = true;
            }
        }

        /// <summary>
        /// Executes the asynchronous method.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="eventArgs">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            var result = new DeleteHausbankCommandResult();
            var cp = new CP.Banking.Banking();

            var formHausbank = this.viewModel.CurrentHausbank;

            // Must match the branch taken in BeforeExecute, since UsedCount decides whether the
            // confirmed action was a toggle or a removal.
            if (viewModel.CurrentHausbank.UsedCount > 0)
            {
                // This flips the flag on the very object shown in the view, so the toggle stays
                // visible even if the update fails.
                formHausbank.Deactivated = !formHausbank.Deactivated;
                result.IsSuccessful = cp.UpdateHausbank(SecurityUserCache.Current, formHausbank);
            }
            else
            {
                result.IsSuccessful = cp.DeleteHausbank(SecurityUserCache.Current, formHausbank.HausbankID);
            }

            if (result.IsSuccessful)
            {
                // The list is only reloaded after success; on failure HausbankList stays null and
                // the completed handler never reads it.
                result.HausbankList = cp.GetAllHausbank(SecurityUserCache.Current);
            }

            eventArgs.Result = result;
        }

        /// <summary>
        /// Executes the asynchronous completed method.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            var result = e.Error == null ? e.Result as DeleteHausbankCommandResult : null;

            if (result != null && result.IsSuccessful)
            {
                // The selection is cleared because the deleted or toggled entry is replaced by
                // freshly loaded instances.
                this.viewModel.CurrentHausbank = null;
                this.viewModel.HausbankList.Clear();

                foreach (var hausbank in result.HausbankList)
                {
                    this.viewModel.HausbankList.Add(hausbank);
                }
            }
            else
            {
                this.viewModel.BankingViewModel.IsBusy = false;

                DialogService.Current.Alert(
                    BankingLocalization.DeletingHausbankFailed,
                    BankingLocalization.Hausbank,
                    false);
            }

            // Busy is reset on both paths; the reset inside the failure branch runs before the
            // alert is shown.
            this.viewModel.BankingViewModel.IsBusy = false;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null && this.viewModel.CurrentHausbank != null;
        }
    }

    /// <summary>
    /// The delete hausbank command result.
    /// </summary>
    public class DeleteHausbankCommandResult
    {
        /// <summary>
        /// Gets or sets the hausbank list.
        /// </summary>
        /// <value>
        /// The hausbank list.
        /// </value>
        public List<ELNOVAN.Common.Banking.Hausbank> HausbankList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is successful.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is successful; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuccessful { get; set; }
    }
}

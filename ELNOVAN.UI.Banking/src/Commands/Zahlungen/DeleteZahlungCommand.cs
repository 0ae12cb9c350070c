namespace ELNOVAN.UI.Banking.Commands.Zahlungen
{
    using System.Threading.Tasks;
    using ELNOVAN.Common;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;

    /// <summary>
    /// Delete an existing payment <see cref="Zahlung"/>
    /// </summary>
    public class DeleteZahlungCommand : BaseAsyncCommand
    {
        /// <summary>
        /// The _view model
        /// </summary>
        private IDeleteZahlungViewModel viewModel;

        private System.Action additionalAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteZahlungCommand" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public DeleteZahlungCommand(IDeleteZahlungViewModel viewModel, System.Action additionalAction = null)
        {
            this.viewModel = viewModel;
            this.additionalAction = additionalAction;
        }

        /// <summary>
        /// Determines whether the command can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>
        /// <c>true</c> if the command can be executed; otherwise, <c>false</c>
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null && 
                this.viewModel.SelectedZahlung != null &&
                !this.viewModel.IsReadOnly;
        }

        /// <summary>
        /// Execute the method for the given command instance
        /// </summary>
        /// <param name="parameter">
        /// The command parameter
        /// </param>
        /// <returns></returns>
        public override async Task ExecuteAsync(object parameter)
        {
            // The user is asked before CanExecute is checked, so the dialog can appear even when
            // nothing will be deleted.
            if (!DialogService.Current.Confirm(Localization.BankingLocalization.ConfirmDeleteZahlung, BankingLocalization.ConfirmDeleteZahlungTitle, null, null, false))
            {
                return;
            }

            if (!this.CanExecute(parameter))
            {
                return;
            }

            //// Set Elements as busy:
            this.viewModel.BankingViewModel.IsBusy = true;

            var banking = new CP.Banking.Banking();

            bool result;
            try
            {
            result = await banking.DeletePaymentAsync(
                SecurityUserCache.Current,
                this.viewModel.SelectedZahlung.PaymentId,
                this.viewModel.SelectedZahlung.PaymentType);
            }
            finally
            {
                this.viewModel.BankingViewModel.IsBusy = false;
            }
            if (result)
            {
                // On success the additional action is expected to reload the view and set busy
                // again while it does.
                if(additionalAction != null)
                {
                    additionalAction.Invoke();
                }
            }
            else
            {
                DialogService.Current.Alert(Localization.BankingLocalization.DeleteZahlungNotSuccessful, BankingLocalization.DeleteZahlungNotSuccessfulTitle, false);

                // No changes saved, set Element as ready
                this.viewModel.BankingViewModel.IsBusy = false;
            }
        }
    }
}

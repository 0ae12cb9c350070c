namespace ELNOVAN.UI.Banking.Commands.Zahlungen
{
    using ELNOVAN.Common;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.DialogService;

    /// <summary>
    /// Command for editing a zahlung
    /// </summary>
    public class EditZahlungCommand : BaseCommand
    {
        /// <summary>
        /// The view model
        /// </summary>
        private readonly IEditZahlungCommandViewModel viewModel;

        private readonly bool isReadOnly;

        private readonly BankingViewType lastViewType;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditZahlungCommand" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="lastViewType">The last view type.</param>
        /// <param name="isReadOnly"></param>
        public EditZahlungCommand(IEditZahlungCommandViewModel viewModel, BankingViewType lastViewType, bool isReadOnly = false)
        {
            this.viewModel = viewModel;
            this.isReadOnly = isReadOnly;
            this.lastViewType = lastViewType;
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
            return this.viewModel != null && this.viewModel.SelectedZahlung != null;
        }

        /// <summary>
        /// Execute the method for the given command instance
        /// </summary>
        /// <param name="parameter">
        /// The command parameter
        /// </param>
        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // A booked payment only triggers a warning; the editor still opens afterwards.
                if (this.viewModel.SelectedZahlung.IsBookedToBooking)
                {
                    DialogService.Current.Alert(
                        BankingLocalization.PaymentAlreadyBooked,
                        BankingLocalization.PaymentAlreadyBookedTitle,
                        false);
                }

                this.viewModel.BankingViewModel.EditZahlungViewModel.EditPayment(this.viewModel.SelectedZahlung, lastViewType, isReadOnly);
            }
        }
    }
}

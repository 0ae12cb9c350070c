using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.Common
{
    using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
    using ELNOVAN.UI.Common.Base;

    /// <summary>
    /// Cancels a payment-slip screen by returning to the view type that screen came from.
    /// </summary>
    public class CancelPaymentCommand : BaseCommand
    {
        private readonly EinzahlungsscheinViewModelBase einzahlungsscheinViewModelBase;

        private BankingViewType bankingViewType;

        public CancelPaymentCommand(EinzahlungsscheinViewModelBase einzahlungsscheinViewModelBase)
        {
            this.einzahlungsscheinViewModelBase = einzahlungsscheinViewModelBase;
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return this.einzahlungsscheinViewModelBase != null;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // A LastViewType of None makes CancelCommand fall back to the view active at
                // construction.
                new CancelCommand(this.einzahlungsscheinViewModelBase.BankingViewModel, this.einzahlungsscheinViewModelBase.LastViewType) .Execute(parameter);
            }
        }
    }
}

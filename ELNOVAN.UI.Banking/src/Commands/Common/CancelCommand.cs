using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.Common
{
    using ELNOVAN.UI.Common.Base;

    /// <summary>
    /// Returns to a remembered banking view; None means the view active when the command was
    /// created.
    /// </summary>
    public class CancelCommand : BaseCommand
    {
        private readonly BankingViewModel bankingViewModel;
      
        private BankingViewType bankingViewType;
       
        public CancelCommand(BankingViewModel bankingViewModel, BankingViewType bankingViewType = BankingViewType.None)
        {
            this.bankingViewModel = bankingViewModel;
            if (bankingViewType == BankingViewType.None)
            {
                // The view is taken when the command is built, not when it runs.
                this.bankingViewType = bankingViewModel.BankingViewType;
            }
            else
            {
                this.bankingViewType = bankingViewType;
            }
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return this.bankingViewModel != null;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                var lastViewType = this.bankingViewType;
                if (this.bankingViewType == BankingViewType.None)
                {
                   lastViewType = this.bankingViewModel.BankingViewType;
                }

                // Setting None first forces a change notification, so reselecting the current view
                // still reloads it.
                this.bankingViewModel.BankingViewType = BankingViewType.None;
                this.bankingViewModel.BankingViewType = lastViewType;
            }
        }
    }
}

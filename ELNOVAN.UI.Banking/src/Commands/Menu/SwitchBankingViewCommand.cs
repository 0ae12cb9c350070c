/*
 * Sets the view type of a shared banking view model. The type comes from the command parameter
 * when that is a BankingViewType, and otherwise from the type fixed when the command was built.
 */
namespace ELNOVAN.UI.Banking.Commands.Menu
{
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Common.Base;

    public class SwitchBankingViewCommand : BaseCommand
    {
        private readonly BankingViewModel bankingViewModel;
        private readonly BankingViewType bankingViewType;

        public SwitchBankingViewCommand(BankingViewModel bankingViewModel, BankingViewType bankingViewType = BankingViewType.None)
        {
            this.bankingViewModel = bankingViewModel;
            this.bankingViewType = bankingViewType;
        }

        public override bool CanExecute(object parameter)
        {
            // The command can run when either source yields a view type: a BankingViewType
            // parameter, or a fixed type other than None. For example, with a None default and a
            // string parameter, nothing runs.
            return (parameter is BankingViewType || bankingViewType != BankingViewType.None) && bankingViewModel != null;
        }

        public override void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                // A parameter of the right type wins over the fixed type, so one instance built
                // with None can switch to any view passed in from the binding.
                if (parameter is BankingViewType)
                {
                    var paramToBankingViewType = (BankingViewType)parameter;

                    this.bankingViewModel.BankingViewType = paramToBankingViewType;
                }
                else
                {
                    this.bankingViewModel.BankingViewType = this.bankingViewType;
                }
            }
        }
    }
}

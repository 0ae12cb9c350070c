/*
 * Step three of editing a bank contract; it adds nothing to the base, which sets the action name.
 */
using ELNOVAN.UI.Banking.Localization;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    public class EditBankContractStepThreeViewModel : BankContractStepThreeViewModelBase
    {
        public EditBankContractStepThreeViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }
    }
}

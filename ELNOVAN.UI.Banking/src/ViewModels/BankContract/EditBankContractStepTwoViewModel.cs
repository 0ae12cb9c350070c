/*
 * Step two of editing a bank contract; it adds nothing to the base, which sets the action name.
 */
using ELNOVAN.UI.Banking.Localization;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    public class EditBankContractStepTwoViewModel : BankContractStepTwoViewModelBase
    {
        public EditBankContractStepTwoViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }
    }
}

/*
 * Step one of editing a bank contract. It uses the base selection flow unchanged, so Next does
 * nothing.
 */
using ELNOVAN.UI.Banking.Localization;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    public class EditBankContractStepOneViewModel : BankContractStepOneViewModelBase
    {
        public EditBankContractStepOneViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }
    }
}

/*
 * Completes step one of creating a bank contract. Next puts the chosen partner's name into the
 * titles of steps two and three, hands the load token to step two, and switches the view to step
 * two.
 */
using ELNOVAN.UI.Banking.Localization;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    public class CreateBankContractStepOneViewModel: BankContractStepOneViewModelBase
    {
        public CreateBankContractStepOneViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        protected override void NextAction()
        {
            // SelectedPartner is not null here, because Next can run only when all three choices
            // are set.
            BankingViewModel.CreateBankContractStepTwoViewModel.Titel = string.Format(BankingLocalization.CreateBankContractWithBank, SelectedPartner.Name);
            BankingViewModel.CreateBankContractStepThreeViewModel.Titel = string.Format(BankingLocalization.CreateBankContractWithBank, SelectedPartner.Name);
            BankingViewModel.CreateBankContractStepTwoViewModel.Token = Token;
            BankingViewModel.BankingViewType = BankingViewType.CreateBankContractStepTwo;
        }
    }
}

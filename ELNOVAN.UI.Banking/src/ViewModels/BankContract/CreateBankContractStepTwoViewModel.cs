/*
 * Second step of creating a bank contract: asks the service to create a contract for the partner,
 * protocol and authentication method chosen in step one, and shows the returned page for the user
 * to fill in. If the answer has no current page, the view goes straight to step three, which uses
 * the answer as is. ShouldCreateContract is false only when step three sends the user back with a
 * follow-up page; activation then keeps that page instead of creating another contract. Next
 * checks confirmation fields before moving to step three.
 */
using System;
using System.Threading.Tasks;
using ELNOVAN.CP.Banking;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Hausbank;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class CreateBankContractStepTwoViewModel : BankContractStepTwoViewModelBase
    {
        /// <summary>
        /// Starts true, so the first visit creates a contract. It is reset to true after each
        /// activation.
        /// </summary>
        private bool shouldCreateContract = true;

        public CreateBankContractStepTwoViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        public bool ShouldCreateContract
        {
            get { return shouldCreateContract; }
            set { Set(ref shouldCreateContract, value); }
        }

        public override void Activated()
        {
            base.Activated();
            RunActivateAsync();
        }

        /// <summary>
        /// Activated does not await this task, so failures are handled here: the flag and busy
        /// state are restored and the alert is shown.
        /// </summary>
        private async Task RunActivateAsync()
        {
            try
            {
                await ActivateAsync();
            }
            catch (Exception)
            {
                ShouldCreateContract = true;
                BankingViewModel.IsBusy = false;
                DialogService.Current.Alert(BankingLocalization.CouldNotCreateContract, BankingLocalization.CouldNotCreateContractTitle);
            }
        }

        private async Task ActivateAsync()
        {
            BankingViewModel.IsBusy = true;
            BankingViewModel.Menu.Clear();
            // The token goes to step three first, so step three has it whether it is reached
            // through Next or by the direct switch below.
            BankingViewModel.CreateBankContractStepThreeViewModel.Token = Token;

            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Next, new RelayCommand(async p =>
            {
                if (EditPage != null)
                {
                    // A password field with a SecondLabel asks for the value twice. If CommitValue
                    // and Data differ, the mismatch alert shows and the view stays on this step.
                    foreach (var metaDataBaseDto in EditPage.CurrentPage.Items)
                    {
                        var passwordDto = metaDataBaseDto as MetaDataPasswordDTO;
                        if (passwordDto != null && !string.IsNullOrEmpty(passwordDto.SecondLabel))
                        {
                            if (passwordDto.CommitValue != passwordDto.Data)
                            {
                                DialogService.Current.Alert(BankingLocalization.ErrorMismatchFields, BankingLocalization.ErrorMismatchFieldsTitle);
                                return;
                            }
                        }
                    }
                }
                BankingViewModel.BankingViewType = BankingViewType.CreateBankContractStepThree;
            })));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Cancel, new RelayCommand(async p =>
            {
                EditHausbankViewModelBase.ReturnToLastHausbankView(BankingViewModel);
            })));

            if (ShouldCreateContract)
            {
                EditPage = null;
                ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();
                var partner = BankingViewModel.CreateBankContractStepOneViewModel.SelectedPartner;
                // Step one's Next runs only with partner, protocol and authentication chosen, so
                // these are set when reached from there.
                var protocol = BankingViewModel.CreateBankContractStepOneViewModel.SelectedProtocol.Type;
                var val = BankingViewModel.CreateBankContractStepOneViewModel.SelectedAuth.Type;
                EditMetaDataPageDTO dataPageDto = await banking.CreateContractAsync(SecurityUserCache.Current, partner.Id,
                    protocol, val, Token);
                // A page to fill keeps the user here; no page means there is nothing to ask, so
                // the answer goes to step three unchanged.
                if (dataPageDto.CurrentPage != null)
                {
                    EditPage = dataPageDto;
                }
                else
                {
                    // Step three takes the answer as it is: the contract and its pages to save.
                    EditPage = dataPageDto;
                    BankingViewModel.BankingViewType = BankingViewType.CreateBankContractStepThree;
                }
            }

            // Reset on both paths, so a later visit not started by step three creates a new
            // contract.
            ShouldCreateContract = true;
            BankingViewModel.IsBusy = false;
        }
    }
}

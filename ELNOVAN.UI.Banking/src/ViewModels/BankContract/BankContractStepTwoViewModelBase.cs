/*
 * Holds the shared state of the second step of the bank contract flow: a title, a token, and the
 * edit page whose current page the user fills in. Activation only records the create-bank-contract
 * action name on the user cache; subclasses add the service calls and menu.
 */
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    public abstract class BankContractStepTwoViewModelBase : BankingViewModelBase
    {
        private EditMetaDataPageDTO editPage;

        private string titel;

        private string token;

        protected BankContractStepTwoViewModelBase(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        public string Titel
        {
            get { return titel; }
            set { Set(ref titel, value); }
        }

        /// <summary>
        /// The current page's items are the fields shown to the user and checked before moving on.
        /// </summary>
        public EditMetaDataPageDTO EditPage
        {
            get { return editPage; }
            set { Set(ref editPage, value); }
        }

        public string Token
        {
            get { return token; }
            set { Set(ref token, value); }
        }

        public override void Activated()
        {
            base.Activated();
            SecurityUserCache.Current.CurrentActionName = BankingLocalization.CreateBankContract;
        }

    }
}

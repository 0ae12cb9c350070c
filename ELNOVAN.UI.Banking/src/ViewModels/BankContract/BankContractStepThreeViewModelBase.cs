/*
 * Holds the shared state of the third step of the bank contract flow: a title, a token, and the
 * edit page carrying the contract and metadata to save. Activation only records the
 * create-bank-contract action name on the user cache; loading and menu commands come from
 * subclasses.
 */
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    public abstract class BankContractStepThreeViewModelBase : BankingViewModelBase
    {
        private EditMetaDataPageDTO editPage;

        private string titel;

        private string token;

        protected BankContractStepThreeViewModelBase(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        public string Titel
        {
            get { return titel; }
            set { Set(ref titel, value); }
        }

        public string Token
        {
            get { return token; }
            set { Set(ref token, value); }
        }

        /// <summary>
        /// Set either from step two's page or from the service's continue answer.
        /// </summary>
        public EditMetaDataPageDTO EditPage
        {
            get { return editPage; }
            set { Set(ref editPage, value); }
        }

        public override void Activated()
        {
            base.Activated();
            SecurityUserCache.Current.CurrentActionName = BankingLocalization.CreateBankContract;
        }

    }
}

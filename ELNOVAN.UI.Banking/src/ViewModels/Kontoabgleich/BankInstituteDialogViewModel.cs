/*
 * Holds the state of a bank-institute dialog: the bank URL, the selected KontoabgleichBank and the
 * dialog result. Each of these is stored through the base class's Set. ExistBankKey is not stored
 * but derived on each read from the current bank.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.ViewModels.Common;

namespace ELNOVAN.UI.Banking.ViewModels.Kontoabgleich
{
    class BankInstituteDialogViewModel : BankingViewModelBase
    {
        public BankInstituteDialogViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        { }

        #region Fields

        private string bankUrl;
        private KontoabgleichBank kontoabgleichBank;
        private BankInstituteDialogResult dialogResult;

        #endregion

        #region Properties

        public BankInstituteDialogResult DialogResult
        {
            get { return this.dialogResult; }
            set { this.Set(ref this.dialogResult, value); }
        }

        public string BankUrl
        {
            get { return this.bankUrl; }
            set { this.Set(ref this.bankUrl, value); }
        }

        /// <summary>
        /// The getter reads KontoabgleichBank.HasBankSchluessel directly, so KontoabgleichBank must
        /// be set before anything reads this property. It returns exactly that flag.
        /// </summary>
        public bool ExistBankKey
        {
            get
            {
                bool isbankSchluessel = false;
                if (KontoabgleichBank.HasBankSchluessel)
                {
                    isbankSchluessel = true;
                }
                return isbankSchluessel;
            }
        }

        public KontoabgleichBank KontoabgleichBank
        {
            get { return this.kontoabgleichBank; }
            set { this.Set(() => KontoabgleichBank, ref this.kontoabgleichBank, value); }
        }
        #endregion
    }
}

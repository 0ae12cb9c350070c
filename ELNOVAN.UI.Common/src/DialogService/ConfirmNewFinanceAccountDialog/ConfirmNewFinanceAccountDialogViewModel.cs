/*
 * Holds the state of the new-finance-account confirmation: the number and description of the
 * nominal account being created, which are shown to the user, and the opening balance they may
 * enter. Every setter stores its value through BaseViewModel.Set with its own property expression.
 */
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.ConfirmNewFinanceAccountDialog
{
    public class ConfirmNewFinanceAccountDialogViewModel : BaseViewModel
    {
        private string sachkontoNr;
        private string sachkontoDescription;
        private decimal? saldo;

        public string SachkontoNr
        {
            get { return sachkontoNr; }
            set { Set(() => SachkontoNr, ref sachkontoNr, value); }
        }

        public string SachkontoDescription
        {
            get { return sachkontoDescription; }
            set { Set(() => SachkontoDescription, ref sachkontoDescription, value); }
        }

        /// <summary>
        /// The opening balance of the new account; empty means none.
        /// </summary>
        public decimal? Saldo
        {
            get { return saldo; }
            set { Set(() => Saldo, ref saldo, value); }
        }
    }
}

/*
 * Drives a reader screen that holds one entered Code string and a single Next command built around
 * this view model. Each activation clears Code and replaces the shared banking menu with that one
 * Next entry, labelled with the Enter key.
 */
using System.Windows.Input;
using ELNOVAN.UI.Banking.Commands.Zahlungen.Belegleser;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.Belegleser
{
    public class BelegleserViewModel : BankingViewModelBase
    {
        private string code;
        private ICommand belegleserNextCommand;

        public BelegleserViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            BelegleserNextCommand = new BelegleserNextCommand(this);
        }

        public string Code
        {
            get
            {
                return code;
            }

            set
            {
                Set(() => Code, ref code, value);
            }
        }

        public ICommand BelegleserNextCommand
        {
            get
            {
                return belegleserNextCommand;
            }

            private set
            {
                Set(() => BelegleserNextCommand, ref belegleserNextCommand, value);
            }
        }

        public override void Activated()
        {
            base.Activated();
            Code = string.Empty;

            // Clearing first means menu entries left by the previous screen do not stay alongside
            // Next.
            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Next, BelegleserNextCommand, "Enter", false, false, false));
        }
    }
}

/*
 * Holds what the transfer journal's response-log screen shows; its properties are filled from
 * outside, and the class itself builds only its back command and menu. Back switches the journal
 * to its overview, and the menu entry for it is added only while the banking view type is
 * TransferJournal.
 */
using System.Windows.Input;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.Pain002;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;

    /// <summary>
    /// The bank's response (pain.002) to a transmitted stack: its verdict, the response as text
    /// and as HTML, and the house bank it came from.
    /// </summary>
    public class TransferJournalLogViewModel : BankingViewModelBase
    {
        private Hausbank hausbank;
        private string hausbankAddress;
        private string htmlContent;
        private string logFileContent;
        private TransferJournalLogViewType logViewType;
        private bool isSuccess;
        private bool isHeaderSelected;

        public TransferJournalLogViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            // Back changes the journal's own view type, not the banking view type, so the user
            // stays inside the journal.
            BackCommand = new RelayCommand(p => BankingViewModel.TransferJournalViewModel.TransferJournalViewType = TransferJournalViewType.TransferJournalOverview);
        }

        public Hausbank Hausbank
        {
            get => hausbank;
            set => Set(() => Hausbank, ref hausbank, value);
        }

        public string HausbankAddress
        {
            get => hausbankAddress;
            set => Set(() => HausbankAddress, ref hausbankAddress, value);
        }

        public string HtmlContent
        {
            get => htmlContent;
            set => Set(() => HtmlContent, ref htmlContent, value);
        }

        public string LogFileContent
        {
            get => logFileContent;
            set => Set(() => LogFileContent, ref logFileContent, value);
        }

        /// <summary>
        /// Chooses which form of the response is shown; nothing in this class sets it.
        /// </summary>
        public TransferJournalLogViewType LogViewType
        {
            get => logViewType;
            set => Set(() => LogViewType, ref logViewType, value);
        }

        public bool IsSuccess
        {
            get => isSuccess;
            set => Set(() => IsSuccess, ref isSuccess, value);
        }

        public bool IsHeaderSelected
        {
            get => isHeaderSelected;
            set => Set(() => IsHeaderSelected, ref isHeaderSelected, value);
        }

        public ICommand BackCommand { get; }

        public override void Activated()
        {
            base.Activated();
            // The menu is rebuilt only while the banking view is the transfer journal; otherwise
            // the current menu is left as it is.
            if (BankingViewModel.BankingViewType == BankingViewType.TransferJournal)
            {
                // Drops the overview's Print and Log entries, so only the way back remains.
                BankingViewModel.Menu.Clear();
                BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuCancel, BackCommand));
            }
        }
    }
}

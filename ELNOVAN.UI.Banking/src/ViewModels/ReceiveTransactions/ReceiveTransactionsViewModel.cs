/*
 * Runs one online receive of bank statements as a loop over the banking service. Activated starts
 * the transmission. SuperviseAsync then polls the batch every second, and a WaitForInput state
 * hands control back to the user through menu entries whose commands resume polling via
 * ConfirmUserInputAsync. The token and ids of the first transmission result are passed on to every
 * later call. When the batch ends, the job state decides whether the file is imported or the
 * session is only logged out, and the result goes to the finished-receiving screen. An exception
 * in any step is caught in RunAsync, which alerts and returns to LastViewType.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using log4net;

namespace ELNOVAN.UI.Banking.ViewModels.ReceiveTransactions
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;

    /// <summary>
    /// Receives the statements of a bank online: starts the download job at the bank, polls the
    /// batch once a second until it has ended, imports the received file and shows the result page.
    /// When the bank asks for input, its page is shown and each choice becomes a menu entry.
    /// </summary>
    public class ReceiveTransactionsViewModel : BankingViewModelBase
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private KontoabgleichBank selectedKontoabgleichBank;
        private BankingViewType lastViewType;
        private MetaDataPageDTO metaPage;
        /// <summary>
        /// Stays false while polling; it becomes true only when the batch stops for input.
        /// </summary>
        private bool isMetaPageVisible;
        /// <summary>
        /// Kept from the started transmission, although the methods here pass transmission.Token
        /// directly instead of reading this property.
        /// </summary>
        private string token;

        public ReceiveTransactionsViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        /// <summary>
        /// The bank whose statements are received.
        /// </summary>
        public KontoabgleichBank SelectedKontoabgleichBank
        {
            get => selectedKontoabgleichBank;
            set => Set(() => SelectedKontoabgleichBank, ref selectedKontoabgleichBank, value);
        }

        /// <summary>
        /// The screen shown when receiving fails to start.
        /// </summary>
        public BankingViewType LastViewType
        {
            get => lastViewType;
            set => Set(() => LastViewType, ref lastViewType, value);
        }

        public MetaDataPageDTO MetaPage
        {
            get => metaPage;
            set => Set(() => MetaPage, ref metaPage, value);
        }

        public bool IsMetaPageVisible
        {
            get => isMetaPageVisible;
            set => Set(() => IsMetaPageVisible, ref isMetaPageVisible, value);
        }

        public string Token
        {
            get => token;
            set => Set(() => Token, ref token, value);
        }

        /// <summary>
        /// async void, so RunAsync catching the receive failures is what keeps them from escaping
        /// this method.
        /// </summary>
        public override async void Activated()
        {
            base.Activated();
            // Removes choice entries left over from an earlier input page before a new receive
            // begins.
            BankingViewModel.Menu.Clear();
            IsMetaPageVisible = false;
            // Without a bank nothing is started, and the busy flag is left untouched.
            if (SelectedKontoabgleichBank == null)
            {
                return;
            }

            await RunAsync(ReceiveAsync);
        }

        /// <summary>
        /// Sets busy and runs one step of the flow. On any exception it logs only the message,
        /// clears busy, shows the localized communication error and goes back to LastViewType. On
        /// success busy is not cleared here: each step clears it itself when it stops for input,
        /// fails to start or finishes.
        /// </summary>
        private async Task RunAsync(Func<Task> step)
        {
            BankingViewModel.IsBusy = true;
            try
            {
                await step();
            }
            catch (Exception exception)
            {
                Log.Warn($"ReceiveTransactionsViewModel => Exception while receiving transactions: {exception.Message}");
                BankingViewModel.IsBusy = false;
                DialogService.Current.Alert(string.Format(BankingLocalization.ErrorBankCommunication, exception.Message), BankingLocalization.ErrorBankCommunicationTitle, false);
                BankingViewModel.BankingViewType = LastViewType;
            }
        }

        private async Task ReceiveAsync()
        {
            var banking = new CP.Banking.Banking();
            TransmissionResultDto transmission = await banking.ReceiveTransactionsAsync(SecurityUserCache.Current, SelectedKontoabgleichBank);
            // A missing result and one that did not start both end here, before the token is kept
            // or any polling begins.
            if (transmission == null || !transmission.HasSuccessfullyStarted)
            {
                BankingViewModel.IsBusy = false;
                DialogService.Current.Alert(transmission?.ErrorMessage, BankingLocalization.ErrorBankCommunicationTitle, false);
                BankingViewModel.BankingViewType = LastViewType;
                return;
            }

            Token = transmission.Token;
            // Polling runs inside the same RunAsync call, so its failures also land in RunAsync's
            // handler.
            await SuperviseAsync(transmission);
        }

        /// <summary>
        /// Polls until the batch ends or asks for input. A null batch state matches neither check
        /// and is simply polled again after the delay.
        /// </summary>
        private async Task SuperviseAsync(TransmissionResultDto transmission)
        {
            var banking = new CP.Banking.Banking();
            while (true)
            {
                var batchState = await banking.GetBatchStateAsync(SecurityUserCache.Current, transmission.BatchId, transmission.Token);
                if (batchState?.State == JobStates.Ended)
                {
                    break;
                }

                if (batchState?.State == JobStates.WaitForInput)
                {
                    // The cast relies on a WaitForInput state arriving as a BatchInputDTO, which
                    // carries the page and its buttons.
                    var input = (BatchInputDTO)batchState;
                    MetaPage = input.MetaData.MetaPage;
                    IsMetaPageVisible = true;
                    BankingViewModel.IsBusy = false;
                    BankingViewModel.Menu.Clear();
                    // Each choice becomes a menu entry whose lambda captures its own item plus
                    // this input and transmission, so a click resumes the same batch with that
                    // choice.
                    foreach (var it in ((MetaDataChoiceDTO)input.MetaData.Buttons).Items)
                    {
                        BankingViewModel.Menu.Add(new MenuViewModel(it.Name, new RelayCommand(async p => await RunAsync(() => ConfirmUserInputAsync(it, input, transmission))), null, false, false, false));
                    }

                    // Leaves the loop without reaching the job-state step; polling resumes only
                    // when a choice's command runs ConfirmUserInputAsync.
                    return;
                }

                // One-second pause between polls; the loop sets no limit on how many polls it
                // makes.
                await Task.Delay(1000);
            }

            JobStateDTO jobState = await banking.GetJobStateAsync(SecurityUserCache.Current, transmission.JobId, transmission.Token);
            FinishedReceivingTransactionsResult result;
            // A missing job state, a nonzero error code or an empty file id each count as no file
            // received: the session is logged out and the result says NoFileDownloaded.
            if (jobState == null || jobState.ErrorCode != 0 || jobState.FileId == Guid.Empty)
            {
                Log.Debug($"ReceiveTransactionsViewModel => Receiving ended without file. Error: {jobState?.ErrorCode} {jobState?.ErrorText}");
                await banking.LogoutClxNovaAsync(SecurityUserCache.Current, transmission.Token);
                result = new FinishedReceivingTransactionsResult { Result = false, ImportStatus = KontoauszugImportStatus.NoFileDownloaded };
            }
            else
            {
                // Otherwise the received file is imported with the file type from the original
                // transmission.
                result = await banking.FinishReceivingTransactionsAsync(SecurityUserCache.Current, jobState.FileId, transmission.FileType, transmission.Token);
            }

            // The result is handed over before the view switches to the finished screen.
            BankingViewModel.FinishedReceivingTransactionsViewModel.Result = result;
            BankingViewModel.IsBusy = false;
            BankingViewModel.BankingViewType = BankingViewType.FinishedReceivingTransactions;
        }

        /// <summary>
        /// Saves the user's choice to the bank and polls again.
        /// </summary>
        private async Task ConfirmUserInputAsync(MetaDataChoiceDTO.Item it, BatchInputDTO input, TransmissionResultDto transmission)
        {
            // The page and its choice entries go away first, so no second choice can be clicked
            // while this one is being saved.
            IsMetaPageVisible = false;
            BankingViewModel.Menu.Clear();
            ((MetaDataSingleChoiceDTO)input.MetaData.Buttons).Data = it;
            // The chosen item is marked selected and stored as the single-choice data of the
            // buttons before the whole input goes back to the bank.
            it.IsSelected = true;
            await new CP.Banking.Banking().SaveUserInputAsync(SecurityUserCache.Current, input, transmission.Token);
            // Polls the same batch again; a further input request shows a new page and new
            // entries.
            await SuperviseAsync(transmission);
        }
    }
}

/*
 * Sends the payments in SelectedZahlungen to the bank in SelectedHausbank, so both must be set
 * before the view is activated. When the bank has no BankschluesselId, or manual transmission is
 * chosen, it builds a payment file, lets the user save it, marks the payments as transmitted and
 * opens the bank's web address. Otherwise it starts an online transmission and polls its batch
 * state every second until the batch ends or asks for a user choice. A choice is offered as menu
 * entries that save the answer and resume polling. BankingViewModel.IsBusy and Menu, and the
 * parent's view type, are the shared state these paths change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using ELNOVAN.CP.Banking;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.Banking.Pain002;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model.ClxNova;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Windows.Zip;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Commands.Common;
using JetBrains.Annotations;
using log4net;
using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Banking.DialogService;
using Telerik.ReportViewer.Common;



namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;
    public class TransmitToFinancialInstituteViewModel : BankingViewModelBase
    {
        /// <summary>
        /// Owning step controller: its SubmitPaymentsViewType is switched to move between payment
        /// selection and the result view, and its TransferJournalLogViewModel receives the parsed
        /// bank reply.
        /// </summary>
        private readonly SubmitPaymentsViewModel parentViewModel;
        [NotNull]
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TransmitToFinancialInstituteViewModel(BankingViewModel bankingViewModel, SubmitPaymentsViewModel parentViewModel)
            : base(bankingViewModel)
        {
            this.parentViewModel = parentViewModel;
        }

        private ObservableCollection<ButtonModel> buttons = new ObservableCollection<ButtonModel>();
        public ObservableCollection<ButtonModel> Buttons { get { return buttons; } }

        /// <summary>
        /// The selected hausbank
        /// </summary>
        private Hausbank selectedHausbank;
        /// <summary>
        /// Bank used for every call below; its DtaTeilnehmer picks the file format and content, and
        /// its BankschluesselId picks file or online transmission.
        /// </summary>
        public Hausbank SelectedHausbank
        {
            get
            {
                return this.selectedHausbank;
            }

            set
            {
                Set(() => SelectedHausbank, ref this.selectedHausbank, value);
            }
        }

        private ObservableCollection<IPayment> selectedZahlungen =
            new ObservableCollection<IPayment>();
        /// <summary>
        /// Payments to send; each banking call receives a ToList copy, so later changes to the
        /// collection do not affect a call already made.
        /// </summary>
        public ObservableCollection<IPayment> SelectedZahlungen
        {
            get
            {
                return selectedZahlungen;
            }

            set
            {
                Set(() => SelectedZahlungen, ref selectedZahlungen, value);
            }
        }

        private MetaDataPageDTO metaPage;
        /// <summary>
        /// Page of a server prompt, set only when a polled batch is waiting for user input.
        /// </summary>
        public MetaDataPageDTO MetaPage
        {
            get { return metaPage; }
            set { Set(() => MetaPage, ref metaPage, value); }
        }

        private bool isMetaPageVisible;
        public bool IsMetaPageVisible
        {
            get { return isMetaPageVisible; }
            set { Set(() => IsMetaPageVisible, ref isMetaPageVisible, value); }
        }

        private string token;

        /// <summary>
        /// Session token of the running online transmission; reset on activation and deactivation,
        /// while polling and confirmation take the token as a parameter instead of reading this
        /// property.
        /// </summary>
        public string Token
        {
            get { return token; }
            set { Set(() => Token, ref token, value); }
            
        }

        /// <summary>
        /// When true, the file path is used even for a bank that has a BankschluesselId.
        /// </summary>
        private bool isManualTransmission;
        public bool IsManualTransmission
        {
            get { return isManualTransmission; }
            set { Set(() => IsManualTransmission, ref isManualTransmission, value); }
        }

        /// <summary>
        /// ActivateAsync is not awaited, so activation returns at once while the transmission runs
        /// on; its errors are reported through dialogs inside it.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            ActivateAsync();
        }

        private async Task ActivateAsync()
        {
            // Busy stays set until a branch below finishes; on the online path it is cleared only
            // by the polling loop or an error.
            BankingViewModel.IsBusy = true;
            var banking = new ELNOVAN.CP.Banking.Banking();

            // Clears any token left over from an earlier transmission before a new one may set it.
            Token = null;
            //if no terminal is used
            if (!SelectedHausbank.BankschluesselId.HasValue || this.IsManualTransmission)
            {
                // File path: taken when the bank has no BankschluesselId or IsManualTransmission
                // is true.
                Log.Debug(
                    $"{nameof(TransmitToFinancialInstituteViewModel)} => SelectedZahlungen.Count: {SelectedZahlungen.Count}, SelectedHausbank: {SelectedHausbank?.Kurzbezeichnung}");
                // The task is created outside the try and awaited inside it, so a failing file
                // build is caught and shown instead of escaping the method.
                var createPaymentFileTask = banking.CreatePaymentFileAsync(SecurityUserCache.Current,
                          SelectedZahlungen.ToList(),
                          SelectedHausbank,
                          DateTime.Now,
                          true);
                try
                {
                    await createPaymentFileTask;
                }
                catch (Exception ex)
                {
                    BankingViewModel.IsBusy = false;
                    ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.ExportPaymentsForTransferError, ex.Message), BankingLocalization.ExportPaymentsForTransferErrorTitle, false);
                    return;
                }

                // Reading Result does not block here because the await above has completed. A null
                // result, or any validation error, leads to the error branch; a null or empty
                // error list counts as valid.
                var zahlungUebermittlungResultat = createPaymentFileTask.Result;

                Log.Debug(
                    $"{nameof(TransmitToFinancialInstituteViewModel)} => zahlungUebermittlungResultat: Pain001: {zahlungUebermittlungResultat?.Pain001Content}");
                //if all the zahlungen are sucessfully validated
                if (zahlungUebermittlungResultat != null && (zahlungUebermittlungResultat.ValidationErrors == null || zahlungUebermittlungResultat.ValidationErrors.Count == 0))
                {
                    try
                    {
                        // ISO 20022 banks get an xml file with the Pain001 content; every other
                        // format gets a dta file with FileContent, matching the choice made when
                        // writing below.
                        string text = selectedHausbank.DtaTeilnehmer == UebermittlungsFormat.ISO20022.ToString() ? "xml" : "dta";

                        string filedefaultLocation = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"Downloads\");

                        // Spaces, backslashes and semicolons become underscores, then the
                        // Downloads folder, a yyMMddHHmm stamp and the extension are added. For a
                        // short name "Bank Nord" and the xml format this gives
                        // Downloads\Bank_Nord_ followed by the ten-digit stamp and ".xml".
                        string filename = selectedHausbank.Kurzbezeichnung.GetString("{0}", true);
                        filename = filename.Replace('\x0020', '_').Replace('\\', '_').Replace(';', '_');
                        filename = Path.Combine(filedefaultLocation, filename + "_" + DateTime.Now.ToString("yyMMddHHmm") + ".{0}");
                        filename = string.Format(filename, text);
                        // The extension is taken from the suggested name so the dialog's default
                        // extension and filter match the chosen format.
                        string extension = Path.GetExtension(filename);

                        string fileName = ELNOVAN.UI.Common.DialogService.DialogService.Current.SaveFileDialog(
                            BankingLocalization.ZahlungenDatenFileÜbermittelnTitel,
                            filename,
                            extension,
                            string.Format(BankingLocalization.ZahlungenDatenFileÜbermittelnFilter, extension, extension),
                            Convert.ToInt32(BankingLocalization.ZahlungenDatenFileÜbermittelnFilterIndex)); // XML DTA


                        // A null or empty name from the dialog ends the flow: nothing is written,
                        // and the payments stay unmarked.
                        if (string.IsNullOrEmpty(fileName))
                        {
                            BankingViewModel.IsBusy = false;
                            return;
                        }

                        Log.Debug(
                            $"{nameof(TransmitToFinancialInstituteViewModel)} => Write to file: " +
                            fileName + " the content:\n" +
                            (SelectedHausbank.DtaTeilnehmer == UebermittlungsFormat.ISO20022.ToString() ? zahlungUebermittlungResultat.Pain001Content : zahlungUebermittlungResultat.FileContent));

                        // The write runs on a pool thread so the UI stays responsive; an existing
                        // file is overwritten.
                        await Task.Run(() =>
                            File.WriteAllText(fileName, SelectedHausbank.DtaTeilnehmer == UebermittlungsFormat.ISO20022.ToString() ? zahlungUebermittlungResultat.Pain001Content : zahlungUebermittlungResultat.FileContent));

                        // Set path to file in clibboard
                        DataObject dataObj = new DataObject();
                        // With copy set to true the path stays on the clipboard after the
                        // application exits, so the user can paste it into the bank's upload page.
                        dataObj.SetData(DataFormats.Text, fileName);
                        Clipboard.SetDataObject(dataObj, true);

                        // No bank reply exists on this path, so null is passed for it. A false
                        // result only adds an alert; the created-file dialog and the bank page
                        // still follow.
                        bool markPaymentAsTransmittedResult = await banking.MarkPaymentAsTransmittedAsync(SecurityUserCache.Current, SelectedZahlungen.ToList(), 
                                            SelectedHausbank,
                                            DateTime.Now,
                                            SelectedHausbank.AuftragNummer,
                                            SelectedHausbank.DtaTeilnehmer,
                                            null);

                        Log.Debug($"{nameof(TransmitToFinancialInstituteViewModel)} => After payments marked as transmitted");

                        var error = string.Empty;
                        if (!markPaymentAsTransmittedResult)
                        {
                            error += BankingLocalization.ZahlungUebermittlungMarkierenError;

                            ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(error, BankingLocalization.ZahlungÜbermitteln, true);
                        }

                        BankingViewModel.IsBusy = false;

                        Log.Debug($"{nameof(TransmitToFinancialInstituteViewModel)} => Before ShowPaymentFileCreatedDialog: {fileName}");
                        // Shown after busy is cleared so the user can interact with the dialog.
                        BankingDialogService.Instance.ShowPaymentFileCreatedDialog(fileName);

                        Log.Debug($"{nameof(TransmitToFinancialInstituteViewModel)} => Before OpenBankUrl: {SelectedHausbank.BankURL}");
                        // Any exception from the steps above, including writing the file or
                        // opening the address, lands in the catch below and is shown as an export
                        // error.
                        await OpenBankUrlAsync(SelectedHausbank.BankURL);
                    }
                    catch (Exception ex)
                    {
                        BankingViewModel.IsBusy = false;
                        ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.ExportPaymentsForTransferError, ex.Message), BankingLocalization.ExportPaymentsForTransferErrorTitle, false); ;
                    }
                }
                else
                {
                    // Each validation message goes on its own line; with errors "A" and "B" the
                    // dialog text receives "A" and "B" on separate lines. A null result yields an
                    // empty list.
                    StringBuilder sb = new StringBuilder();
                    if (zahlungUebermittlungResultat?.ValidationErrors != null)
                    {
                        foreach (var validationError in zahlungUebermittlungResultat.ValidationErrors)
                        {
                            sb.AppendLine(validationError.ErrorMessage);
                        }
                    }

                    BankingViewModel.IsBusy = false;
                    ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.ValidationErrorsWhileCreatingBankFile, sb),
                        BankingLocalization.ValidationErrorsWhileCreatingBankFileTitle, false);
                }
             
            }
            else
            {
                try
                {
                    // Online path: the transactions are sent to the bank and, if the job starts,
                    // its progress is polled.
                    Log.Debug($"{nameof(TransmitToFinancialInstituteViewModel)} - ActivateAsync => Starting to transmit transactions. BCNummer: {SelectedHausbank.BCNummer}, Transaction Count: {SelectedZahlungen.Count}");
                    var transmissionResult = await banking.TransmitTransactionsAsync(SecurityUserCache.Current, SelectedHausbank, SelectedZahlungen.ToList());
                    // When the job starts, busy stays set and the unawaited polling loop takes
                    // over, so this method returns while polling continues.
                    if (transmissionResult.HasSuccessfullyStarted)
                    {
                        Log.Debug($"{nameof(TransmitToFinancialInstituteViewModel)} - ActivateAsync => Transmission successfully started. JobId: {transmissionResult.JobId}, BatchId: {transmissionResult.BatchId}");
                        Token = transmissionResult.Token;
                        SuperviseSubmitTransactions(transmissionResult.JobId, transmissionResult.BatchId, transmissionResult.FileType, transmissionResult.Token);
                    }
                    else
                    {
                        Log.Warn($"{nameof(TransmitToFinancialInstituteViewModel)} - ActivateAsync => Failed to start transmitting transactions. BCNummer: {SelectedHausbank.BCNummer}, Transaction Count: {SelectedZahlungen.Count}, ErrorMessage: {transmissionResult.ErrorMessage}");
                        BankingViewModel.IsBusy = false;
                        ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(transmissionResult.ErrorMessage, BankingLocalization.ErrorTransmittingTransactionsTitle, false);
                        // Any failure to start sends the user back to payment selection.
                        this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
                        return;
                    }
                }
                catch (Exception exception)
                {
                    Log.Warn($"{nameof(TransmitToFinancialInstituteViewModel)} - ActivateAsync => Exception occured while starting to trasmit transactions. Exception: {exception.Message}, StackTrace: {exception.StackTrace}");
                    BankingViewModel.IsBusy = false;
                    ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.ExceptionOccuredWhileBankCommunicationMessage, exception.Message), BankingLocalization.ExceptionOccuredWhileBankCommunicationTitle, true);
                    this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
                }
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();
            MetaPage = null;
            Token = null;;
            IsMetaPageVisible = false;
        }

        /// <summary>
        /// Polls the batch once per second. An Ended batch is finished here, and a WaitForInput
        /// batch hands over to menu choices; any other state, or a null state, keeps polling. Every
        /// exception in the loop logs the user out of clx.nova, shows an alert and returns to
        /// payment selection.
        /// </summary>
        private async Task SuperviseSubmitTransactions(Guid jobId, Guid batchId, [NotNull] SessionTypeDTO fileType, [NotNull]string token)
        {
            var banking = new ELNOVAN.CP.Banking.Banking();
            try
            {
                while (true)
                {
                    var batchState = await banking.GetBatchStateAsync(SecurityUserCache.Current, batchId, token);
                    if (batchState?.State == JobStates.Ended)
                    {
                        JobStateDTO jobState = await banking.GetJobStateAsync(SecurityUserCache.Current, jobId, token);
                        // A null job state also counts as an error here, because a null ErrorCode
                        // is not equal to 0.
                        if (jobState?.ErrorCode != 0)
                        {
                            Log.Debug($"SuperviseSubmitTransactions => Sending file to clx.nova ended with error '{jobState?.ErrorCode}'. Start to log out user.");
                            await banking.LogoutClxNovaAsync(SecurityUserCache.Current, token);
                            Log.Debug($"SuperviseSubmitTransactions => Successfully logged out user from clx.nova system after error '{jobState?.ErrorCode}'.");

                            // Shows the job's error code and text, then returns to payment
                            // selection without reading any reply file.
                            ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.ErrorTransmittingTransactions, jobState?.ErrorCode, jobState?.ErrorText), BankingLocalization.ErrorTransmittingTransactionsTitle, true);
                            this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
                            break;
                        }
                        
                        // Defaults for the case without a reply: no pain.002 found, view type None
                        // and no reply bytes.
                        bool foundPain002Response = false;
                        TransferJournalLogViewType transferJournalLogViewType = TransferJournalLogViewType.None;
                        byte[] pain002Reply = null;
                        // An empty FileId means the job produced no reply file, so the reply is
                        // treated as missing below.
                        if (jobState.FileId != Guid.Empty)
                        {
                            Log.Debug($"SuperviseSubmitTransactions => Getting response file from clx nova. FileId: {jobState.FileId}.");
                            var receivedFileContent = await banking.GetFileContentFromNovaAsync(SecurityUserCache.Current, jobState.FileId, token);
                            Log.Debug($"SuperviseSubmitTransactions => Received response from clx nova. FileId: {jobState.FileId}.");
                            
                            // The session is logged out once the reply file has been downloaded,
                            // before the archive is unpacked.
                            await banking.LogoutClxNovaAsync(SecurityUserCache.Current, token);
                            Log.Debug("SuperviseSubmitTransactions => Successfully logged out user from clx.nova system after error.");
                            
                            // The reply is a zip archive; each entry is decoded as UTF-8 and the
                            // first one Pain002Validator recognises as a pain.002 response is
                            // used, so later entries are skipped.
                            using (ZipArchive archive = new ZipArchive(new MemoryStream(receivedFileContent)))
                            {
                                foreach (var file in archive.Entries)
                                {
                                    byte[] fileContent = new byte[file.Length];
                                    var reader = new BinaryReader(file.Open());
                                    // The whole entry is read up to the entry length, repeating
                                    // reads until all bytes have arrived.
                                    fileContent = reader.ReadBytes(fileContent.Length);

                                    string contentAsString = System.Text.Encoding.UTF8.GetString(fileContent);
                                    if (Pain002Validator.IsResponse(contentAsString))
                                    {
                                        pain002Reply = fileContent;
                                        foundPain002Response = true;
                                        // The reply's validity decides the marking below; the log
                                        // view is prepared from the raw bytes and the parent
                                        // switches to the result view.
                                        transferJournalLogViewType = await Pain002Validator.IsValidResponseAsync(contentAsString);
                                        await ResponseLogFileHelper.PrepareLogAsync(this.parentViewModel.TransferJournalLogViewModel, new StapelLogFile() { FileContents = fileContent }, this.SelectedHausbank);
                                        this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SubmittedPaymentsResult;

                                        break;
                                    }
                                }
                            }

                        }

                        // Payments are marked as sent when no reply was found, or when the reply
                        // reports valid, partially valid or rejected orders or is an error-free
                        // consolidated protocol. Any other result leaves them unmarked.
                        if (!foundPain002Response || transferJournalLogViewType == TransferJournalLogViewType.NotValidProcessingErrorsAndOrders || transferJournalLogViewType == TransferJournalLogViewType.PartiallyValidProcessingErrorsAndOrders || transferJournalLogViewType == TransferJournalLogViewType.ValidOrders || transferJournalLogViewType == TransferJournalLogViewType.Konsolidiert)
                        {
                            // The raw reply bytes are passed along, or null when no reply was
                            // found; the returned flag is not used here.
                            bool markPaymentAsTransmittedResult = await banking.MarkPaymentAsTransmittedAsync(SecurityUserCache.Current, SelectedZahlungen.ToList(),
                                                SelectedHausbank,
                                                DateTime.Now,
                                                SelectedHausbank.AuftragNummer,
                                                SelectedHausbank.DtaTeilnehmer,
                                                pain002Reply);
                        }

                        this.BankingViewModel.IsBusy = false;
                        // When a reply was found the parent already shows the result view;
                        // otherwise the user is told and sent back to payment selection.
                        if (!foundPain002Response)
                        {
                            ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.NoPain002Response, BankingLocalization.NoPain002ResponseTitle, false);
                            BankingViewModel.IsBusy = false;
                            this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
                        }

                        break;
                    }

                    // The batch is cast to BatchInputDTO and its buttons to MetaDataChoiceDTO; a
                    // different runtime type throws and ends in the catch below.
                    if (batchState?.State == JobStates.WaitForInput)
                    {
                        MetaPage = ((BatchInputDTO)batchState).MetaData.MetaPage;
                        IsMetaPageVisible = true;

                        BankingViewModel.IsBusy = false;

                        // The menu is replaced by one entry per offered choice. Each lambda
                        // captures its own loop item and this batch state, so every entry reports
                        // its own choice.
                        BankingViewModel.Menu.Clear();
                        foreach (var it in ((MetaDataChoiceDTO)((BatchInputDTO)batchState).MetaData.Buttons).Items)
                        {
                            BankingViewModel.Menu.Add(new MenuViewModel(it.Name, new RelayCommand(async p => await ConfirmUserInputAsync(it, batchState, jobId, batchId, fileType, token)), null, false, false, false));
                        }

                        // Polling stops here and resumes only when a choice is confirmed in
                        // ConfirmUserInputAsync.
                        break;
                    }

                    // One second between polls.
                    await Task.Delay(1000);
                }
            }
            catch (Exception exception)
            {
                Log.Warn($"SuperviseSubmitTransactions => Exception occured while supervising receiving of transactions. Exception: {exception.Message}, StackTrace: {exception.StackTrace}");
                try
                {
                    Log.Debug($"SuperviseSubmitTransactions => Try to logout user after exception: {exception.Message}, StackTrace: {exception.StackTrace}");
                    await banking.LogoutClxNovaAsync(SecurityUserCache.Current, token);
                    Log.Debug($"SuperviseSubmitTransactions => Successfully logged out user after exception: {exception.Message}, StackTrace: {exception.StackTrace}");
                }
                catch (Exception)
                {
                    Log.Warn($"SuperviseSubmitTransactions => Failed to logout user. Exception: {exception.Message}, StackTrace: {exception.StackTrace}");
                }

                ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.ErrorBankCommunication, exception.Message), BankingLocalization.ErrorBankCommunicationTitle, false);

                // Reaches the parent through BankingViewModel.SubmitPaymentsViewModel rather than
                // the parentViewModel field.
                BankingViewModel.SubmitPaymentsViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
                BankingViewModel.IsBusy = false;
                return;
            }
        }

        /// <summary>
        /// Records the user's menu choice in the waiting batch, saves it through SaveUserInputAsync
        /// and restarts polling with the same job, batch, file type and token. On a save failure it
        /// shows an alert and returns to payment selection instead.
        /// </summary>
        private async Task ConfirmUserInputAsync(MetaDataChoiceDTO.Item it, BatchStateDTO batchState, Guid jobId, Guid batchId, SessionTypeDTO fileType, string token)
        {
            //Remove next menu item. Only next process step available when action is completed.
            BankingViewModel.Menu.Remove(BankingViewModel.Menu.Find(m => m.Header == BankingLocalization.Next));

            // The prompt is hidden and busy set before the save, because polling takes over
            // afterwards.
            IsMetaPageVisible = false;
            BankingViewModel.IsBusy = true;
            ((MetaDataSingleChoiceDTO)((BatchInputDTO)batchState).MetaData.Buttons).Data = it;
            // The item is stored as the choice's Data and flagged selected, so the BatchInputDTO
            // passed to SaveUserInputAsync carries the answer; the menu is cleared so no second
            // choice can be sent.
            it.IsSelected = true;
            BankingViewModel.Menu.Clear();
            var banking = new ELNOVAN.CP.Banking.Banking();
            try
            {
                await banking.SaveUserInputAsync(SecurityUserCache.Current, (BatchInputDTO)batchState, token);
            }
            catch (Exception exception)
            {
                Log.Warn($"ConfirmUserInputAsync => Exception occured while saving user input. Exception: {exception.Message}, StackTrace: {exception.StackTrace}");
                BankingViewModel.IsBusy = false;
                ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.ErrorBankCommunication, exception.Message), BankingLocalization.ErrorBankCommunicationTitle, false);
                BankingViewModel.SubmitPaymentsViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
                return;
            }
            // Not awaited: this method ends while the new polling loop runs and reports its own
            // errors.
            SuperviseSubmitTransactions(jobId, batchId, fileType, token);
        }

        /// <summary>
        /// Contains no await, so it completes synchronously.
        /// </summary>
        private async Task OpenBankUrlAsync(string bankUrl)
        {
            var baseUrl = bankUrl.GetString(string.Empty, true);
            // An empty address only shows an alert; nothing is opened.
            if (string.IsNullOrEmpty(baseUrl))
            {
                ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.CannotOpenBankUrl, BankingLocalization.CannotOpenBankUrlTitle, false);
                return;
            }

            if (!baseUrl.StartsWith("http://") && !baseUrl.StartsWith("https://"))
            {
                baseUrl = "http://" + baseUrl;
            }

            // Opens the address with the system's default handler for web links.
            Process.Start(baseUrl);
        }
    }
}

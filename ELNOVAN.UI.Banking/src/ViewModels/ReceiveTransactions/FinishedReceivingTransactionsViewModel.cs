/*
 * Shows the outcome of receiving bank statement transactions. The caller supplies a
 * FinishedReceivingTransactionsResult; on activation its files are copied into a bindable
 * collection, and a localized title and description are chosen. Success takes precedence. On
 * failure the import status picks a no-file, could-not-import or unknown-error message, and each
 * of these is also written to the debug log.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using log4net;

namespace ELNOVAN.UI.Banking.ViewModels.ReceiveTransactions
{
    public class FinishedReceivingTransactionsViewModel : BankingViewModelBase
    {
        #region private properties

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This must be assigned before Activated runs, because Activated reads it without a null
        /// check.
        /// </summary>
        private FinishedReceivingTransactionsResult result;
        private string resultTitle;
        private string resultDescription;
        #endregion

        #region public properties

        /// <summary>
        /// Rebuilt on each activation from the result's file list so the view can bind to it.
        /// </summary>
        public ObservableCollection<KontoauszugDurchlaufFile> Files { get; } = new ObservableCollection<KontoauszugDurchlaufFile>();

        #endregion

        #region constructor

        public FinishedReceivingTransactionsViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {
        }
        #endregion

        #region data bindings

        public FinishedReceivingTransactionsResult Result
        {
            get { return result; }
            set { Set(ref result, value); }
        }


        public string ResultTitle
        {
            get { return resultTitle; }
            set { Set(ref resultTitle, value); }
        }


        public string ResultDescription
        {
            get { return resultDescription; }
            set { Set(ref resultDescription, value); }
        }
        #endregion

        public override void Activated()
        {
            base.Activated();

            // Cleared first so that a repeated activation does not append the same files a second
            // time.
            Files.Clear();
            Result.KontoauszugDurchlaufFiles.ForEach(Files.Add);

            // A true Result wins whatever ImportStatus holds. Only on failure is the status
            // examined, to choose between the two known causes and a generic fallback.
            if (result.Result)
            {
                Log.Debug("FinishedReceivingTransactionsViewModel => Successfully imported transactions from finance institute.");
                ResultTitle = BankingLocalization.ReceiveTransactionsSuccessfulTitle;
                ResultDescription = BankingLocalization.ReceiveTransactionsSuccessful;
            }
            else
            {
                if (result.ImportStatus.Equals(KontoauszugImportStatus.NoFileDownloaded))
                {
                    Log.Debug("FinishedReceivingTransactionsViewModel => No files are downloaded.");
                    ResultTitle = BankingLocalization.ReceiveTransactionsNoFileDownloadedTitle;
                    ResultDescription = BankingLocalization.ReceiveTransactionsNoFileDownloaded;
                }
                else if (result.ImportStatus.Equals(KontoauszugImportStatus.CouldNotImport))
                {
                    Log.Debug("FinishedReceivingTransactionsViewModel => Could not import due to false format of the MT940 / Camt053 file.");
                    ResultTitle = BankingLocalization.ReceiveTransactionsCouldNotImportTitle;
                    ResultDescription = BankingLocalization.ReceiveTransactionsCouldNotImport;
                }
                else
                {
                    // Any failure status other than the two checked above ends up here, so both
                    // values are logged to tell such cases apart.
                    Log.Debug($"FinishedReceivingTransactionsViewModel => Unknown error occured. Result: {result.Result}, Import Status: {result.ImportStatus}.");
                    ResultTitle = BankingLocalization.ReceiveTransactionsUnknownErrorTitle;
                    ResultDescription = BankingLocalization.ReceiveTransactionsUnknownError;
                }
            }
        }
    }
}

/*
 * Lists bank statement entries for one of the current user's house-bank accounts within a date
 * range, and offers ways to bring in new entries. Activation marks the banking view busy and
 * subscribes to the view model's own PropertyChanged event. It then sets the range to the current
 * year, rebuilds the three-entry menu (import file, fetch from institute, print), loads the
 * accounts and selects the first. That selection raises the change that makes OnPropertyChanged
 * call ExecuteFilter, which replaces KontoabgleichList with the sorted entries. The institute
 * entry either opens the bank's website and then imports a downloaded MT940 or CAMT053 file, or
 * hands the account to the receive-transactions view. Deactivation removes the event subscription.
 */
namespace ELNOVAN.UI.Banking.ViewModels.Kontoauszug
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using ELNOVAN.CP.Banking;
    using ELNOVAN.Common;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Enums;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.UI.Banking.DialogService;
    using ELNOVAN.UI.Banking.Extensions;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Banking.Model;
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Banking.ViewModels.KontoauszugDrucken;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.ViewModels;

    using log4net;

    using Telerik.Reporting;
    using Telerik.Windows.Diagrams.Core;

    public class KontoauszugViewModel : BankingViewModelBase, IImportBankTransactionsViewModel
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ReportSource reportSource;

        /// <summary>
        /// The collection instance is never replaced; ExecuteFilter clears and refills it, so bound
        /// views update through collection change notifications rather than a property change.
        /// </summary>
        private readonly ObservableCollection<ELNOVAN.Common.Banking.Kontoauszug> kontoabgleichList = new ObservableCollection<ELNOVAN.Common.Banking.Kontoauszug>();

        private readonly ObservableCollection<KontoabgleichBank> kontoabgleichBankList = new ObservableCollection<KontoabgleichBank>();

        private KontoabgleichBank kontoabgleichBank;

        /// <summary>
        /// Along with filterTo, this is passed unchanged to GetAllKontoabgleichAsync; changing
        /// either does not reload the list, only ExecuteFilterCommand or a change of
        /// KontoabgleichBank does.
        /// </summary>
        private DateTime filterFrom;

        private DateTime filterTo;

        private ICommand executeFilterCommand;

        public KontoauszugViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            // The command returns early when no account is selected, because ExecuteFilter passes
            // the account to the service and reads its IgnoreAccountingServicerReference flag.
            this.ExecuteFilterCommand = new RelayCommand(
                async p =>
                {
                    if (this.KontoabgleichBank == null)
                    {
                        return;
                    }

                    await this.ExecuteFilter();
                });
        }

        public ReportSource ReportSource
        {
            get
            {
                return this.reportSource;
            }

            set
            {
                this.Set(() => this.ReportSource, ref this.reportSource, value);
            }
        }

        public ObservableCollection<ELNOVAN.Common.Banking.Kontoauszug> KontoabgleichList
        {
            get
            {
                return this.kontoabgleichList;
            }
        }

        public DateTime FilterFrom
        {
            get
            {
                return this.filterFrom;
            }

            set
            {
                this.Set(() => this.FilterFrom, ref this.filterFrom, value);
            }
        }

        public DateTime FilterTo
        {
            get
            {
                return this.filterTo;
            }

            set
            {
                this.Set(() => this.FilterTo, ref this.filterTo, value);
            }
        }

        public ObservableCollection<KontoabgleichBank> KontoabgleichBankList
        {
            get
            {
                return this.kontoabgleichBankList;
            }
        }

        public KontoabgleichBank KontoabgleichBank
        {
            get
            {
                return this.kontoabgleichBank;
            }

            set
            {
                // The PropertyChanged notification for this property is what OnPropertyChanged
                // listens for to clear and reload the statement entries.
                this.Set(() => this.KontoabgleichBank, ref this.kontoabgleichBank, value);
            }
        }

        public ICommand ExecuteFilterCommand
        {
            get
            {
                return this.executeFilterCommand;
            }

            // Private because the command is created once in the constructor and never swapped.
            private set
            {
                this.Set(() => this.ExecuteFilterCommand, ref this.executeFilterCommand, value);
            }
        }

        public override void Activated()
        {
            base.Activated();
            // The returned task is not awaited, so Activated returns once ActivateAsync reaches
            // its first incomplete await, and the rest of the loading continues on the same
            // context afterwards.
            this.ActivateAsync();
        }

        private async Task ActivateAsync()
        {
            // The finally block resets IsBusy even when the bank list request throws.
            this.BankingViewModel.IsBusy = true;
            try
            {

            // Removed again in Deactivated; Activated and Deactivated must alternate, since each
            // activation adds one more handler and each extra handler would reload the list once
            // more on a bank change.
            this.PropertyChanged += this.OnPropertyChanged;

            // The default range spans 1 January to 31 December of the user cache's CurrentYear;
            // these assignments trigger no load because the handler reacts only to
            // KontoabgleichBank.
            this.FilterFrom = new DateTime(SecurityUserCache.Current.CurrentYear, 1, 1);
            this.FilterTo = new DateTime(SecurityUserCache.Current.CurrentYear, 12, 31);

            // This single instance is captured by the menu lambdas below and also serves the bank
            // list request at the end.
            var banking = new CP.Banking.Banking();

            // Clearing first keeps repeated activations from stacking duplicate menu entries.
            this.BankingViewModel.Menu.Clear();
            this.BankingViewModel.Menu.Add(new MenuViewModel(
                    BankingLocalization.ImportKontenabgleichFromFile,
                    new RelayCommand(
                        async p =>
                        {
                            if (this.KontoabgleichBank == null)
                            {
                                DialogService.Current.Alert(
                                                    BankingLocalization.CreateHausbankBeforeImport,
                                                    BankingLocalization.CreateHausbankBeforeImportTitle);
                                return;
                            }

                            // Only MT940 and CAMT053 lead to an import; None shows an alert, and
                            // any other file type falls through and does nothing.
                            if (this.KontoabgleichBank.DownloadFileType == HausbankDownloadFileType.None)
                            {
                                DialogService.Current.Alert(
                                    BankingLocalization.NoDownloadFileFormatSelected,
                                    BankingLocalization.NoDownloadfileFormatSelectedTitle);
                                return;
                            }

                            if (this.KontoabgleichBank.DownloadFileType == HausbankDownloadFileType.MT940)
                            {
                                await this.ImportMt940Async(this.KontoabgleichBank.KontoNr);
                            }
                            else if (this.KontoabgleichBank.DownloadFileType == HausbankDownloadFileType.CAMT053)
                            {
                                await this.ImportCamt053Async(this.KontoabgleichBank.KontoNr);
                            }
                        })));

            this.BankingViewModel.Menu.Add(new MenuViewModel(
                    BankingLocalization.FromFinancialInstitute,
                    new RelayCommand(
                        async p =>
                        {
                            if (this.KontoabgleichBank == null)
                            {
                                DialogService.Current.Alert(
                                                    BankingLocalization.CreateHausbankBeforeImport,
                                                    BankingLocalization.CreateHausbankBeforeImportTitle);
                                return;
                            }

                            Log.Debug($"ActivateAsync => BankUrl: {this.KontoabgleichBank.BankUrl} ");

                            // Without a URL stored on the account, the e-banking URL is looked up
                            // in the institute list by bank clearing number and used for the
                            // manual path.
                            if (string.IsNullOrEmpty(this.KontoabgleichBank.BankUrl))
                            {
                                Log.Debug($"ActivateAsync => BcNumber: {this.KontoabgleichBank.BankClearingNummer} ");

                                var bankInstituteFromBankClearingNumber = await banking.GetByBcNumberAsync(SecurityUserCache.Current, this.KontoabgleichBank.BankClearingNummer);
                                string ebankingBankUrl = null;

                                if (bankInstituteFromBankClearingNumber != null)
                                {
                                    ebankingBankUrl = bankInstituteFromBankClearingNumber.EbankingUrl;
                                }

                                Log.Debug($"ActivateAsync => Url from BankInstitute-Liste: {ebankingBankUrl} ");

                                // Only the manual and Crealogix results act; any other dialog
                                // result leaves the switch without doing anything.
                                var dialogResult = await BankingDialogService.Instance.ShowBankInstituteDialogAsync(this.KontoabgleichBank, this.BankingViewModel);

                                switch (dialogResult)
                                {
                                    case BankInstituteDialogResult.ManualTransmission:
                                        await this.OpenBankInstituteWebsiteAsync(ebankingBankUrl);
                                        break;

                                    case BankInstituteDialogResult.CrealogixTransmission:
                                        await this.OpenCrealogixConnectionAsync();
                                        break;
                                }
                            }
                            else
                            {
                                // Same dialog flow as above, except the manual path opens the URL
                                // stored on the selected account.
                                Log.Debug($"ActivateAsync => Url from Selected Hausbank: {this.KontoabgleichBank.BankUrl} ");

                                var dialogResult = await BankingDialogService.Instance.ShowBankInstituteDialogAsync(this.KontoabgleichBank, this.BankingViewModel);

                                switch (dialogResult)
                                {
                                    case BankInstituteDialogResult.ManualTransmission:
                                        await this.OpenBankInstituteWebsiteAsync(this.KontoabgleichBank.BankUrl);
                                        break;

                                    case BankInstituteDialogResult.CrealogixTransmission:
                                        await this.OpenCrealogixConnectionAsync();
                                        break;
                                }
                                
                            }
                        })));

            this.BankingViewModel.Menu.Add(new MenuViewModel(
                    BankingLocalization.Print,
                    new RelayCommand(
                        p =>
                            {
                                // The print view reads this static list, so it is reset before
                                // being refilled with a copy sorted the same way ExecuteFilter
                                // sorts.
                                KontoauszugDruckenViewModel.KontoauszugList = null;

                                // Entries are ordered by date, then AccountServicerReference
                                // unless the account ignores it, then SequenzNummer, then
                                // CreateTS. Example: two entries on one day with references A and
                                // B and sequence numbers 2 and 1 print A then B, but B then A when
                                // the reference is ignored.
                                if (!this.KontoabgleichBank.IgnoreAccountingServicerReference)
                                {
                                    KontoauszugDruckenViewModel.KontoauszugList =
                                        new ObservableCollection<ELNOVAN.Common.Banking.Kontoauszug>(
                                            this.KontoabgleichList.OrderBy(k => k.TransactionDate)
                                                .ThenBy(b => b.AccountServicerReference).ThenBy(b => b.SequenzNummer)
                                                .ThenBy(b => b.CreateTS));
                                }
                                else
                                {
                                    KontoauszugDruckenViewModel.KontoauszugList =
                                        new ObservableCollection<ELNOVAN.Common.Banking.Kontoauszug>(
                                            this.KontoabgleichList.OrderBy(k => k.TransactionDate).ThenBy(b => b.SequenzNummer)
                                                .ThenBy(b => b.CreateTS));
                                }

                                // Changing the view type is what shows the print view.
                                this.BankingViewModel.BankingViewType = BankingViewType.KontoauszugDrucken;
                            },
                        p => this.KontoabgleichList.Any())));

            // The synchronous service call runs on the thread pool; the collection is filled after
            // the await, back on the calling context.
            var kontoabgleichBankListResponse = await Task.Run(() => banking.GetKontoabgleichBankList(SecurityUserCache.Current));

            this.KontoabgleichBankList.Clear();

            kontoabgleichBankListResponse.ForEach(this.KontoabgleichBankList.Add);

            // Selecting the first account raises the change that loads its entries; with no
            // accounts this stays null, and the import and institute menu entries then show the
            // create-house-bank alert.
            this.KontoabgleichBank = this.KontoabgleichBankList.FirstOrDefault();
            }
            finally
            {
                this.BankingViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Fetches the selected account's entries for the current range and replaces the list
        /// contents; KontoabgleichBank must not be null.
        /// </summary>
        public async Task ExecuteFilter(Guid? selectedKontoabgleichId = null)
        {
            var banking = new CP.Banking.Banking();

            var selectedKontoabgleichList = await banking.GetAllKontoabgleichAsync(SecurityUserCache.Current, this.KontoabgleichBank, this.FilterFrom, this.FilterTo);

            // Clearing after the await keeps the previous entries visible while the request runs
            // on the command path.
            this.KontoabgleichList.Clear();

            // Same sort order as the print menu entry, so the screen and the printout list entries
            // identically.
            if (!this.KontoabgleichBank.IgnoreAccountingServicerReference)
            {
                this.KontoabgleichList.AddRange(
                                    selectedKontoabgleichList.OrderBy(k => k.TransactionDate)
                                        .ThenBy(b => b.AccountServicerReference).ThenBy(b => b.SequenzNummer)
                                        .ThenBy(b => b.CreateTS));
            }
            else
            {
                this.KontoabgleichList.AddRange(
                                    selectedKontoabgleichList.OrderBy(k => k.TransactionDate).ThenBy(b => b.SequenzNummer)
                                        .ThenBy(b => b.CreateTS));
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Pairs with the subscription in ActivateAsync.
            this.PropertyChanged -= this.OnPropertyChanged;
        }

        /// <summary>
        /// The file is read in 4096-byte chunks, and each chunk is decoded as UTF-8 before it is
        /// appended. The decoder carries incomplete characters over to the next chunk.
        /// </summary>
        private async Task<string> ReadTextAsync(string filePath)
        {
            // FileShare.Read lets other readers open the file at the same time, and useAsync
            // enables asynchronous I/O for ReadAsync.
            using (var sourceStream = new FileStream(
                filePath,
                FileMode.Open,
                FileAccess.Read,
                FileShare.Read,
                4096,
                useAsync: true))
            {
                var sb = new StringBuilder();

                var buffer = new byte[0x1000];
                var decoder = Encoding.UTF8.GetDecoder();
                // Sized by GetMaxCharCount for a full 4096-byte buffer, so any single chunk
                // decodes without overflowing the array.
                var chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
                int numRead;
                while ((numRead = await sourceStream.ReadAsync(buffer, 0, buffer.Length)) != 0)
                {
                    var charCount = decoder.GetChars(buffer, 0, numRead, chars, 0);
                    sb.Append(chars, 0, charCount);
                }

                // The flushing call with zero input bytes emits whatever the decoder still holds
                // from a truncated final sequence, using Encoding.UTF8's replacement behaviour.
                var remaining = decoder.GetChars(buffer, 0, 0, chars, 0, true);
                sb.Append(chars, 0, remaining);

                return sb.ToString();
            }
        }

        /// <summary>
        /// As an async void event handler it cannot report failures to the caller, so exceptions
        /// from ExecuteFilter are caught and logged as a warning.
        /// </summary>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.KontoabgleichBank))
            {
                this.BankingViewModel.IsBusy = true;

                try
                {
                    // Clearing before the request removes the previous account's entries at once,
                    // so they are never shown under the newly selected account.
                    this.KontoabgleichList.Clear();

                    await this.ExecuteFilter();

                    // The return still runs the finally block, so IsBusy is reset on both the
                    // success and the failure path.
                    return;
                }
                catch (Exception ex)
                {
                    Log.Warn("KontoauszugViewModel - OnPropertyChanged: Exception occured while executing filter. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                }
                finally
                {
                    this.BankingViewModel.IsBusy = false;
                }
            }
        }

        private async Task OpenBankInstituteWebsiteAsync(string bankUrl)
        {
            // The normalized value is used for the checks and for opening the browser.
            var bankInstituteUrl = bankUrl.GetString(string.Empty, true);

            if (string.IsNullOrEmpty(bankInstituteUrl))
            {
                DialogService.Current.Alert(
                    BankingLocalization.CannotOpenBankUrl,
                    BankingLocalization.CannotOpenBankUrlTitle);

                return;
            }

            if (bankInstituteUrl.StartsWith("http://") == false
                && bankInstituteUrl.StartsWith("https://") == false)
            {
                bankInstituteUrl = "http://" + bankInstituteUrl;
            }

            // Process.Start with a URL opens it in the default browser, after which the user
            // downloads the statement file there.
            System.Diagnostics.Process.Start(bankInstituteUrl);
            Log.Info("OpenBankInstituteWebsiteAsync => Bankinstitute DownloadDialog wird geöffnet");

            // The download dialog receives the raw bankUrl argument, not the normalized address; a
            // true result starts the import matching the account's file type, and other types
            // import nothing.
            if (await BankingDialogService.Instance.ShowBankInstituteFileDownloadDialogAsync(bankUrl))
            {
                if (this.KontoabgleichBank.DownloadFileType == HausbankDownloadFileType.MT940)
                {
                    Log.Info("OpenBankInstituteWebsiteAsync => Import from Mt940-File");
                    await this.ImportMt940Async(this.KontoabgleichBank.KontoNr);
                }
                else if (this.KontoabgleichBank.DownloadFileType == HausbankDownloadFileType.CAMT053)
                {
                    Log.Info("OpenBankInstituteWebsiteAsync => Import from CAMT053-File");
                    await this.ImportCamt053Async(this.KontoabgleichBank.KontoNr);
                }
            }
        }

        /// <summary>
        /// Contains no await, so it completes synchronously as soon as the view has been switched.
        /// </summary>
        private async Task OpenCrealogixConnectionAsync()
        {
            // The alert text is formatted with the account number so the user knows which account
            // lacks a bank key.
            if (!this.KontoabgleichBank.HasBankSchluessel)
            {
                DialogService.Current.Alert(
                            string.Format(BankingLocalization.NoBankKeyEntered, this.KontoabgleichBank.KontoNr),
                            BankingLocalization.NoBankKeyEnteredTitle);

                return;
            }

            // The target view gets the selected account and the current view type before the
            // switch, so it can work on this account and later return here.
            this.BankingViewModel.ReceiveTransactionsViewModel.SelectedKontoabgleichBank = this.KontoabgleichBank;
            this.BankingViewModel.ReceiveTransactionsViewModel.LastViewType = this.BankingViewModel.BankingViewType;
            this.BankingViewModel.BankingViewType = BankingViewType.ReceiveTransactions;

            Log.Debug($"OpenCrealogixConnectionAsync => After receiving transactions from Crealogix");
        }
    }
}

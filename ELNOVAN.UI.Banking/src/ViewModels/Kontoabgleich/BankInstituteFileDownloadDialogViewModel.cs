/*
 * Backs a dialog that exposes a bank URL and an IsCamtImportedFromFile flag as bindable state. The
 * constructor wires OpenBankInstituteWebsiteCommand to a handler that reads BankUrl. If the URL is
 * missing, the handler shows a localized alert. Otherwise it gives the URL an http scheme when it
 * has none and starts it with Process.Start.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ELNOVAN.UI.Banking.ViewModels.Kontoabgleich
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    class BankInstituteFileDownloadDialogViewModel : BindableBase
    {

        #region Fields

        private string bankUrl;
        private bool isCamtImportedFromFile;
        #endregion

        #region Constructor

        public BankInstituteFileDownloadDialogViewModel()
        {
            // The command parameter p is ignored; the handler takes the URL only from BankUrl.
            this.OpenBankInstituteWebsiteCommand = new RelayCommand(async p =>
            {
                await this.OpenBankInstituteWebsiteAsync();
            });
        }

        #endregion

        #region Properties

        public bool IsCamtImportedFromFile
        {
            get { return this.isCamtImportedFromFile; }
            set { this.Set(ref this.isCamtImportedFromFile, value); }
        }

        public string BankUrl
        {
            get { return this.bankUrl; }
            set { this.Set(ref this.bankUrl, value); }
        }

        #endregion

        #region ICommands

        /// <summary>
        /// Command to open bank institute website.
        /// </summary>
        public ICommand OpenBankInstituteWebsiteCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Open default web browser and the related bank web site.
        /// </summary>
        private async Task OpenBankInstituteWebsiteAsync()
        {
            // Nothing in this method awaits, so it runs to completion synchronously before the
            // returned task completes.
            var url = this.BankUrl.GetString();
            // A null or empty result stops here after the alert, so Process.Start is never given
            // an empty string.
            if (string.IsNullOrEmpty(url))
            {
                DialogService.Current.Alert(BankingLocalization.CannotOpenBankUrl, BankingLocalization.CannotOpenBankUrlTitle);
                return;
            }

            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                url = "http://" + url;
            }

            Process.Start(url);
        }
        #endregion
    }
}

/*
 * Checks a code line entered on the Belegleser view on a background worker and routes the
 * recognised payment to the matching entry view. For any code that is not an IBAN, ExecuteAsync
 * asks the banking layer to parse it as a Codierzeile. For a Zahlung it also loads both the
 * matching and all Zahlungsverbindungen. ExecuteAsyncCompleted then picks the orange, red or QR
 * path from the payment type, or shows an invalid-code alert. BeforeExecute sets the busy flag,
 * and this class clears it on the QR path and on failure.
 */
namespace ELNOVAN.UI.Banking.Commands.Zahlungen.Belegleser
{
    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Enums;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Belegleser;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using System;
    using System.ComponentModel;

    public class BelegleserNextCommand : BaseBackgroundWorkerCommand
    {
        private readonly BelegleserViewModel viewModel;

        public BelegleserNextCommand(BelegleserViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // An empty or whitespace code disables the command.
            return this.viewModel != null && !String.IsNullOrWhiteSpace(this.viewModel.Code);
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);

            this.viewModel.BankingViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            NextCommandResult result = new NextCommandResult();

            string code = this.viewModel.Code;

            // An IBAN is not parsed; the result goes back exactly as created by new
            // NextCommandResult().
            if (!BankingExtensions.IsIBAN(code))
            {
                var banking = new CP.Banking.Banking();
                IPayment payment = banking.CheckCodierzeile(SecurityUserCache.Current, code);

                // Any non-null payment counts as success, whatever its concrete type.
                result.IsSuccess = payment != null;
                if (result.IsSuccess)
                {
                    // Zahlung and QrPayment go to separate result properties. A payment of any
                    // other type sets neither, so none of the entry paths in ExecuteAsyncCompleted
                    // matches it.
                    Zahlung zahlung = payment as Zahlung;
                    if (zahlung != null)
                    {
                        result.Zahlung = zahlung;
                    }
                    else
                    {
                        QrPayment qrPayment = payment as QrPayment;
                        if (qrPayment != null)
                        {
                            result.QrPayment = qrPayment;
                        }
                    }

                    result.Codierzeile = code;

                    // Only a Zahlung gets Zahlungsverbindung lookups. The search uses the
                    // nine-digit unformatted Teilnehmernummer and the payment's type.
                    Zahlung elzahlung = payment as Zahlung;
                    if (elzahlung != null)
                    {
                        Teilnehmer teilnehmer = new Teilnehmer(elzahlung.Teilnehmernummer);
                        result.MatchingZahlungsverbindungList = banking.FindAnyZahlungsverbindung(SecurityUserCache.Current, teilnehmer.TeilnehmernummerUnformatiert9, elzahlung.PaymentType);
                        result.AllZahlungsverbindungList = banking.GetAllZahlungsverbindung(SecurityUserCache.Current);
                    }
                }
            }

            eventArgs.Result = result;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // A worker exception, or a result of another type, is handled like an invalid code.
            NextCommandResult result = e.Error == null ? e.Result as NextCommandResult : null;
            if (result != null && result.IsSuccess)
            {
                var payment = result.Zahlung;

                var qrPayment = result.QrPayment;
                // Orange and red slips go through their view model's InitPaymentAfterNext with
                // Belegleser as the origin view; the QR slip is set up directly below.
                if (payment != null && payment.PaymentType == ZahlungsArt.OrangerEinzahlungsschein)
                {
                    viewModel.BankingViewModel.EditZahlungViewModel.OrangerEinzahlungsscheinViewModel.InitPaymentAfterNext(result, ZahlungsArt.Unbekannt, BankingViewType.Belegleser);
                }
                else if (payment != null && payment.PaymentType == ZahlungsArt.RoterEinzahlungsschein)
                {
                    viewModel.BankingViewModel.EditZahlungViewModel.RoterEinzahlungsscheinViewModel.InitPaymentAfterNext(result, ZahlungsArt.Unbekannt, BankingViewType.Belegleser);
                }
                else if (qrPayment != null && qrPayment.PaymentType == ZahlungsArt.QrEinzahlungsschein)
                {
                    // The QR view gets the payment, and LastViewType records Belegleser as the
                    // view it was opened from.
                    this.viewModel.BankingViewModel.BankingViewType = BankingViewType.QrEinzahlungsschein;
                    this.viewModel.BankingViewModel.EditZahlungViewModel.QrEinzahlungsscheinViewModel.QrPayment = result.QrPayment;
                    this.viewModel.BankingViewModel.EditZahlungViewModel.QrEinzahlungsscheinViewModel.LastViewType = BankingViewType.Belegleser;

                    //re-enable the interface after async operation
                    this.viewModel.BankingViewModel.IsBusy = false;
                }
            }
            else
            {
                // re-enable buttons
                this.viewModel.BankingViewModel.IsBusy = false;
                DialogService.Current.Alert(BankingLocalization.DocumentReaderInvalidCode, BankingLocalization.DocumentReaderInvalidCodeTitle, false);
            }
        }
    }
}

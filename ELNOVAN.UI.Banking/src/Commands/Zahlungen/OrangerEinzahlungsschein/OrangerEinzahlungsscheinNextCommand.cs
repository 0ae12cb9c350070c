/*
 * Checks the Teilnehmernummer typed on the orange slip view on a background worker and hands the
 * outcome to the view model's InitPaymentAfterNext. For a non-IBAN number it parses a Teilnehmer
 * and derives the payment type and currency from it. It then loads the matching and all
 * Zahlungsverbindungen and writes the formatted number back. The result's Zahlung is the view
 * model's own instance, so all these changes land on it directly.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.OrangerEinzahlungsschein;

namespace ELNOVAN.UI.Banking.Commands.Zahlungen.OrangerEinzahlungsschein
{
    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using System;
    using System.ComponentModel;

    public class OrangerEinzahlungsscheinNextCommand : BaseBackgroundWorkerCommand
    {
        private readonly OrangerEinzahlungsscheinViewModel viewModel;

        public OrangerEinzahlungsscheinNextCommand(OrangerEinzahlungsscheinViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // Needs a Zahlung with a non-blank Teilnehmernummer, which is the code that gets
            // checked.
            return this.viewModel != null && this.viewModel.Zahlung != null && !String.IsNullOrWhiteSpace(this.viewModel.Zahlung.Teilnehmernummer);
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);

            this.viewModel.BankingViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            NextCommandResult result = new NextCommandResult();

            string code = this.viewModel.Zahlung.Teilnehmernummer;

            // An IBAN is not checked here; the result goes back untouched.
            if (!BankingExtensions.IsIBAN(code))
            {
                Teilnehmer teilnehmer = new Teilnehmer(code);

                // A Teilnehmer that reports Fehlerhaft ends the check without any lookups.
                result.IsSuccess = !teilnehmer.Fehlerhaft;

                if (result.IsSuccess)
                {
                    result.Zahlung = this.viewModel.Zahlung;

                    // The type follows the Teilnehmer, not this view. A number recognised as red
                    // sets RoterEinzahlungsschein even here, and one that is neither sets
                    // Unbekannt.
                    result.Zahlung.ZahlungsArt = teilnehmer.IsOrangerEZ ? ZahlungsArt.OrangerEinzahlungsschein 
                        : teilnehmer.IsRoterEZ ? ZahlungsArt.RoterEinzahlungsschein 
                        : ZahlungsArt.Unbekannt;
                    
                    // ESR code "03" gives EUR; every other code gives CHF.
                    result.Zahlung.WaehrungsCode = teilnehmer.GetESRCode.Equals("03") ? "EUR" : "CHF";

                    var banking = new ELNOVAN.CP.Banking.Banking();
                    result.MatchingZahlungsverbindungList = banking.FindAnyZahlungsverbindung(SecurityUserCache.Current, teilnehmer.TeilnehmernummerUnformatiert9, result.Zahlung.ZahlungsArt);
                    result.AllZahlungsverbindungList = banking.GetAllZahlungsverbindung(SecurityUserCache.Current);

                    // The number is replaced by its formatted form only after the lookups, which
                    // use the nine-digit unformatted form.
                    result.Zahlung.Teilnehmernummer = teilnehmer.TeilnehmernummerFormatiert;
                }
            }
            eventArgs.Result = result;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            NextCommandResult result = e.Error == null ? e.Result as NextCommandResult : null;

            // result can be null if the worker returned something else; InitPaymentAfterNext gets
            // it unchecked.
            this.viewModel.InitPaymentAfterNext(result, ZahlungsArt.OrangerEinzahlungsschein, BankingViewType.OrangerEinzahlungsschein);
        }
    }
}

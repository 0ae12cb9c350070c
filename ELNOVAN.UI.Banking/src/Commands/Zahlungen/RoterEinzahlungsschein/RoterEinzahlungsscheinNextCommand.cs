/*
 * Checks the Teilnehmernummer typed on the red slip view on a background worker and passes the
 * outcome to the view model's InitPaymentAfterNext. For a non-IBAN number it parses a Teilnehmer
 * and sets the payment type and currency from it. It then loads the matching and all
 * Zahlungsverbindungen and writes the formatted number back into the view model's own Zahlung
 * instance. On completion any attached Zahlungsverbindung is marked as a red slip before the
 * hand-over.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.RoterEinzahlungsschein;

namespace ELNOVAN.UI.Banking.Commands.Zahlungen.RoterEinzahlungsschein
{
    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using System;
    using System.ComponentModel;

    public class RoterEinzahlungsscheinNextCommand : BaseBackgroundWorkerCommand
    {
        private readonly RoterEinzahlungsscheinViewModel viewModel;

        public RoterEinzahlungsscheinNextCommand(RoterEinzahlungsscheinViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // Needs a Zahlung with a non-blank Teilnehmernummer, the code that gets checked.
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

            // An IBAN is not checked; the result goes back as first created.
            if (!BankingExtensions.IsIBAN(code))
            {
                Teilnehmer teilnehmer = new Teilnehmer(code);

                // A Teilnehmer reporting Fehlerhaft stops the check before any lookups.
                result.IsSuccess = !teilnehmer.Fehlerhaft;

                if (result.IsSuccess)
                {
                    result.Zahlung = this.viewModel.Zahlung;
                    // The type comes from the Teilnehmer: an orange number sets
                    // OrangerEinzahlungsschein even on this red view, and a number that is neither
                    // sets Unbekannt.
                    result.Zahlung.ZahlungsArt = teilnehmer.IsOrangerEZ ? ZahlungsArt.OrangerEinzahlungsschein
                        : teilnehmer.IsRoterEZ ? ZahlungsArt.RoterEinzahlungsschein
                        : ZahlungsArt.Unbekannt;

                    // ESR code "03" gives EUR; any other code gives CHF.
                    result.Zahlung.WaehrungsCode = teilnehmer.GetESRCode.Equals("03") ? "EUR" : "CHF";

                    var banking = new ELNOVAN.CP.Banking.Banking();
                    result.MatchingZahlungsverbindungList = banking.FindAnyZahlungsverbindung(SecurityUserCache.Current, teilnehmer.TeilnehmernummerUnformatiert9, result.Zahlung.ZahlungsArt);
                    result.AllZahlungsverbindungList = banking.GetAllZahlungsverbindung(SecurityUserCache.Current);

                    // Formatting happens after the lookups, which need the nine-digit unformatted
                    // number.
                    result.Zahlung.Teilnehmernummer = teilnehmer.TeilnehmernummerFormatiert;
                }
            }
            eventArgs.Result = result;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            NextCommandResult result = e.Error == null ? e.Result as NextCommandResult : null;

            // The Zahlungsverbindung is set to RoterEinzahlungsschein even when the Teilnehmer
            // classified the Zahlung itself differently. A null result or a missing connection
            // skips this step.
            if (result?.Zahlung?.Zahlungsverbindung != null)
            {
                result.Zahlung.Zahlungsverbindung.ZahlungsArt = ZahlungsArt.RoterEinzahlungsschein;
            }

            // The result goes on even when it is null, for example after a worker exception.
            this.viewModel.InitPaymentAfterNext(result, ZahlungsArt.RoterEinzahlungsschein, BankingViewType.RoterEinzahlungsschein);
        }
    }
}

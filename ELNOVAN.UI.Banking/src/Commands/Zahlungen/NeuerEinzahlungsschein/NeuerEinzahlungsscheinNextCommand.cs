/*
 * Checks the beneficiary account entered for a new payment slip on a background worker and
 * prepares the payment for the next step. CanExecute requires account text, BeforeExecute marks
 * the banking view busy, and ExecuteAsync treats the input as an IBAN or a slip participant
 * number. It then sets payment type and currency and looks up matching and all stored payment
 * connections for the current user. ExecuteAsyncCompleted hands the result to the view model.
 */
using System;
using System.ComponentModel;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.NeuerEinzahlungsschein;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Extensions;

namespace ELNOVAN.UI.Banking.Commands.Zahlungen.NeuerEinzahlungsschein {
    #region using

    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Enums;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Common.Cache;

    #endregion

    /// <summary>
    /// Besides the base next-step data, records whether the account failed the IBAN check, meaning
    /// it was handled as a participant number.
    /// </summary>
    public class NeuerEinzahlungsscheinNextCommandResult : NextCommandResult {
        public bool InvalidIban { get; set; }
    }
}

namespace ELNOVAN.UI.Banking.Commands.Zahlungen.NeuerEinzahlungsschein {
    #region using

    using ELNOVAN.Common.BankingNotification;
    using ELNOVAN.UI.Banking.ViewModels;

    #endregion

    #region using

    #endregion

    public class NeuerEinzahlungsscheinNextCommand : BaseBackgroundWorkerCommand {
        #region fields

        private readonly NeuerEinzahlungsscheinViewModel viewModel;

        #endregion

        public NeuerEinzahlungsscheinNextCommand(NeuerEinzahlungsscheinViewModel viewModel) {
            this.viewModel = viewModel;
        }

        #region public methods

        /// <summary>
        /// Holds the command back until a payment with a payment connection has non-whitespace
        /// account text, so ExecuteAsync can read it without null checks.
        /// </summary>
        public override bool CanExecute(object parameter) {
            return this.viewModel != null && this.viewModel.Zahlung != null && this.viewModel.Zahlung.Zahlungsverbindung != null
                    && !string.IsNullOrWhiteSpace(this.viewModel.Zahlung.Zahlungsverbindung.ZugunstenVonKonto);
        }

        public override void BeforeExecute(object parameter) {
            base.BeforeExecute(parameter);

            this.viewModel.BankingViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs) {
            NeuerEinzahlungsscheinNextCommandResult nextCommandResult = new NeuerEinzahlungsscheinNextCommandResult();

            string input = this.viewModel.Zahlung.Zahlungsverbindung.ZugunstenVonKonto;
            // A non-IBAN input is not rejected here; the flag routes it to the participant-number
            // branch below.
            if (!input.IsIBAN()) {
                nextCommandResult.InvalidIban = true;

                eventArgs.Result = nextCommandResult;
            }

            // IBAN path: the raw input is the search key, the type is fixed to AndereBank and the
            // currency to CHF, and the result always counts as successful.
            if (!nextCommandResult.InvalidIban) {
                nextCommandResult.Zahlung = this.viewModel.Zahlung;
                nextCommandResult.Zahlung.ZahlungsArt = ZahlungsArt.AndereBank;
                nextCommandResult.Zahlung.WaehrungsCode = "CHF";
                var banking = new ELNOVAN.CP.Banking.Banking();
                nextCommandResult.MatchingZahlungsverbindungList =
                    banking.FindAnyZahlungsverbindung(SecurityUserCache.Current, input, nextCommandResult.Zahlung.ZahlungsArt);
                nextCommandResult.AllZahlungsverbindungList = banking.GetAllZahlungsverbindung(SecurityUserCache.Current);
                nextCommandResult.IsSuccess = true;
            } else {
                // Participant-number path: success depends only on Fehlerhaft, and on failure no
                // payment or lists are set. An orange slip maps to FinanceCenter, a red one to
                // VolksbankDirect, and any other to Undefined.
                var teilnehmer = new Teilnehmer(input);
                nextCommandResult.IsSuccess = !teilnehmer.Fehlerhaft;

                if (nextCommandResult.IsSuccess) {
                    nextCommandResult.Zahlung = this.viewModel.Zahlung;
                    nextCommandResult.Zahlung.ZahlungsArt = teilnehmer.IsOrangerEZ ? ZahlungsArt.FinanceCenter :
                        teilnehmer.IsRoterEZ ? ZahlungsArt.VolksbankDirect : ZahlungsArt.Undefined;
                    // ESR code "03" selects EUR; any other code gives CHF.
                    nextCommandResult.Zahlung.WaehrungsCode = teilnehmer.GetESRCode.Equals("03") ? "EUR" : "CHF";

                    ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();
                    // The search uses TeilnehmernummerUnformatiert9, while the payment keeps
                    // TeilnehmernummerFormatiert.
                    nextCommandResult.MatchingZahlungsverbindungList =
                        banking.FindAnyZahlungsverbindung(SecurityUserCache.Current, teilnehmer.TeilnehmernummerUnformatiert9,
                                                        nextCommandResult.Zahlung.ZahlungsArt);
                    nextCommandResult.AllZahlungsverbindungList = banking.GetAllZahlungsverbindung(SecurityUserCache.Current);
                    nextCommandResult.Zahlung.Teilnehmernummer = teilnehmer.TeilnehmernummerFormatiert;
                }
            }

            eventArgs.Result = nextCommandResult;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e) {
            NeuerEinzahlungsscheinNextCommandResult result = e.Result as NeuerEinzahlungsscheinNextCommandResult;
            if (result != null) {
                // AndereBank is passed for both paths; a result of another type is ignored.
                this.viewModel.InitPaymentAfterNext(result, ZahlungsArt.AndereBank, BankingViewType.NeuerEinzahlungsschein);
            }
        }

        #endregion
    }
}

/*
 * Saves a Zahlung entered on an Einzahlungsschein view and decides where the user goes next. For
 * an existing Zahlungsverbindung it first looks the connection up, and shows the
 * banking-address-changed dialog when no unique match comes back. The save then runs on a
 * thread-pool task, and its outcome is kept in a RoterEinzahlungsscheinSaveCommandResult. A
 * failure shows the error; a success opens accounting-data entry when enterBuchungData is set, and
 * otherwise returns to the last view. An execution date outside the current accounting period
 * shows a warning in either case.
 */
using System;
using System.Threading.Tasks;
using ELNOVAN.UI.Banking.Commands.CreatedPayments;
using ELNOVAN.UI.Banking.DialogService;
using ELNOVAN.UI.Banking.Commands.Common;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.BankingAddressChangedDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.RoterEinzahlungsschein;

using ELNOVAN.UI.Common.DialogService;
using Microsoft.Practices.Unity;

namespace ELNOVAN.UI.Banking.Commands.Zahlungen.RoterEinzahlungsschein
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.CP.Banking;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;

    public class SaveZahlungCommand : BaseAsyncCommand
    {
        private readonly EinzahlungsscheinViewModelBase viewModel;
        /// <summary>
        /// When true, a successful save continues into accounting-data entry instead of closing the
        /// form.
        /// </summary>
        private readonly bool enterBuchungData;

        public SaveZahlungCommand(EinzahlungsscheinViewModelBase viewModel, bool enterBuchungData)
        {
            this.viewModel = viewModel;
            this.enterBuchungData = enterBuchungData;
        }

        public override bool CanExecute(object parameter)
        {
            // Read-only forms and forms still in account entry cannot be saved.
            return viewModel != null && viewModel.Zahlung != null
                && !viewModel.IsReadOnly
                && !viewModel.IsEnteringAccount;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            RoterEinzahlungsscheinSaveCommandResult result = new RoterEinzahlungsscheinSaveCommandResult();
            Banking banking = new Banking();

            // Only an existing connection is checked for changes; a new one goes straight to the
            // save.
            if (!viewModel.Zahlung.Zahlungsverbindung.IsNew)
            {
                Zahlungsverbindung accountZahlungsverbindungList = await banking.GetUniqueZahlungsverbindungAsync(SecurityUserCache.Current, viewModel.Zahlung.Zahlungsverbindung);
                // With no unique connection found, the dialog is activated with the
                // Teilnehmernummer and payment type before it is shown. The save still goes ahead
                // afterwards.
                if (accountZahlungsverbindungList == null)
                {
                    var dialogViewModel = new BankingAddressChangedDialogViewModel();
                    dialogViewModel.TeilnehmerNummer = viewModel.Zahlung.Zahlungsverbindung.Teilnehmernummer;
                    dialogViewModel.ZahlungsArt = viewModel.Zahlung.ZahlungsArt;
                    await dialogViewModel.ActivateAsync();
                    BankingDialogService.Instance.ShowBankingAddressesChangedDialog(dialogViewModel);
                }
            }

            // SaveZahlung returns its Zahlung directly, so Task.Run moves the call off the calling
            // thread while it is awaited.
            Zahlung resultZahlung = await Task.Run(() => banking.SaveZahlung(SecurityUserCache.Current, viewModel.Zahlung));

            // Success needs a returned Zahlung with HasErrors false and a blank ErrMessage;
            // failing any of the three counts as an error.
            result.IsSuccess = resultZahlung != null && !resultZahlung.HasErrors && string.IsNullOrWhiteSpace(resultZahlung.ErrMessage);

            if (resultZahlung != null)
            {
                result.Zahlung = resultZahlung;
                result.ErrorMsg = resultZahlung.ErrMessage;
            }
            else
            {
                // A null save result gets this fixed fallback message.
                result.ErrorMsg = "Es hat unbekannte Fehler! Siehe LOG.";
            }

            // Example: an execution date one day after CurrentAccountingDateEnd, or one day before
            // CurrentAccountingDateBegin, shows the warning with the current year and the date's
            // year. The save has already run by then.
            if (SecurityUserCache.Current.CurrentAccountingDateEnd < viewModel.Zahlung.Ausführungsdatum || SecurityUserCache.Current.CurrentAccountingDateBegin > viewModel.Zahlung.Ausführungsdatum)
            {
                DialogService.Current.Alert(string.Format(BankingLocalization.WrongYearDescription, SecurityUserCache.Current.CurrentYear, viewModel.Zahlung.Ausführungsdatum.Year), BankingLocalization.WrongYearTitle, false);
            }

            if (!result.IsSuccess)
            {
                // On failure the returned Zahlung, if any, replaces the form's Zahlung so the form
                // reflects what the save returned.
                if (result.Zahlung != null)
                {
                    viewModel.Zahlung = result.Zahlung;
                }
                DialogService.Current.Alert(result.ErrorMsg, BankingLocalization.ErrorTile, false);

                // re-enable buttons
                viewModel.BankingViewModel.IsBusy = false;
            }
            else if (enterBuchungData)
            {
                // Only Belegleser and CreatedPayments are passed on as the origin view; any other
                // last view passes null.
                BankingViewType? lastViewType = null;

                if (viewModel.LastViewType == BankingViewType.Belegleser || viewModel.LastViewType == BankingViewType.CreatedPayments)
                {
                    lastViewType = viewModel.LastViewType;
                }

                new EditAccountingDataCommand(viewModel, lastViewType).Execute(result.Zahlung);
            }
            else
            {
                // Without accounting entry the form is left through CancelCommand back to
                // LastViewType. IsEnteringAccount is then raised so bindings read it again.
                new CancelCommand(viewModel.BankingViewModel, viewModel.LastViewType).Execute(null);
                viewModel.RaisePropertyChanged("IsEnteringAccount");

                // re-enable buttons
                viewModel.BankingViewModel.IsBusy = false;
            }
        }
    }

    /// <summary>
    /// Carries the save outcome from the save call to the navigation step.
    /// </summary>
    class RoterEinzahlungsscheinSaveCommandResult
    {
        public bool IsSuccess { get; set; }
        public string ErrorMsg { get; set; }
        public Zahlung Zahlung { get; set; }
    }
}

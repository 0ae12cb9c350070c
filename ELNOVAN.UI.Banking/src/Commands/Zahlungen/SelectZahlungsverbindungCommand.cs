/*
 * Lets the user pick a stored Zahlungsverbindung for the current Einzahlungsschein and copies it
 * into the Zahlung. The worker step only snapshots the view model's ZahlungsverbindungList. The
 * completion step opens the selection dialog and copies the chosen creditor and bank fields into
 * the existing connection. During account entry on an orange or red slip, it also swaps in the
 * chosen connection itself and runs AccountNextCommand again.
 */
using System.ComponentModel;
using System.Linq;
using ELNOVAN.UI.Banking.DialogService;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectZahlungsverbindungDialog;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.Base;
using System.Collections.Generic;

namespace ELNOVAN.UI.Banking.Commands.Zahlungen
{
    public class SelectZahlungsverbindungCommand : BaseBackgroundWorkerCommand
    {
        private EinzahlungsscheinViewModelBase viewModel;

        public SelectZahlungsverbindungCommand(EinzahlungsscheinViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            if (CanExecute(parameter))
            {
                // ToList copies the list's current entries. When CanExecute fails, Result stays
                // null and the completion step skips the dialog.
                eventArgs.Result = viewModel.ZahlungsverbindungList.ToList();
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // The list itself is not handed to the dialog; its type only serves as the sign that
            // the worker step produced a result.
            if (e.Result is List<Zahlungsverbindung>)
            {
                // The dialog is built from the Zahlung's Teilnehmernummer, its payment type and
                // the account-entry flag.
                SelectZahlungsverbindungDialogViewModel dialogViewModel = new SelectZahlungsverbindungDialogViewModel(viewModel.Zahlung.Teilnehmernummer, viewModel.Zahlung.ZahlungsArt, viewModel.IsEnteringAccount);
                Zahlungsverbindung selectedVerbindung = BankingDialogService.Instance.ShowSelectZahlungsverbindungDialog(dialogViewModel);
                // Fields are copied into the existing Zahlungsverbindung object, which stays in
                // place. A null selection changes nothing.
                if (selectedVerbindung != null && viewModel.Zahlung != null && viewModel.Zahlung.Zahlungsverbindung != null)
                {
                    Zahlungsverbindung zahlungsverbindung = viewModel.Zahlung.Zahlungsverbindung;
                    zahlungsverbindung.ZugunstenVonName = selectedVerbindung.ZugunstenVonName;
                    zahlungsverbindung.ZugunstenVonAdresse = selectedVerbindung.ZugunstenVonAdresse;
                    zahlungsverbindung.ZugunstenVonStrasse = selectedVerbindung.ZugunstenVonStrasse;
                    zahlungsverbindung.ZugunstenVonPLZ = selectedVerbindung.ZugunstenVonPLZ;
                    zahlungsverbindung.ZugunstenVonOrt = selectedVerbindung.ZugunstenVonOrt;
                    zahlungsverbindung.ZugunstenVonLand = selectedVerbindung.ZugunstenVonLand;
                    zahlungsverbindung.ZugunstenVonKonto = selectedVerbindung.ZugunstenVonKonto;
                    // Example: for a payment type other than orange or red, a chosen connection
                    // without ZugunstenVonKonto gets ZugunstenVonKontoIsIBAN set to true. For
                    // orange and red slips, or when a Konto is present, the flag is copied as it
                    // is.
                    if (selectedVerbindung.ZugunstenVonKonto == null && viewModel.Zahlung.ZahlungsArt != ZahlungsArt.OrangerEinzahlungsschein && viewModel.Zahlung.ZahlungsArt != ZahlungsArt.RoterEinzahlungsschein)
                    {
                        zahlungsverbindung.ZugunstenVonKontoIsIBAN = true;
                    }
                    else
                    {
                        zahlungsverbindung.ZugunstenVonKontoIsIBAN = selectedVerbindung.ZugunstenVonKontoIsIBAN;
                    }
                    zahlungsverbindung.BCNummer = selectedVerbindung.BCNummer;
                    zahlungsverbindung.BankFilialeNr = selectedVerbindung.BankFilialeNr;
                    zahlungsverbindung.BankKurzbezeichnung = selectedVerbindung.BankKurzbezeichnung;
                    zahlungsverbindung.BankInstitut = selectedVerbindung.BankInstitut;
                    zahlungsverbindung.BankDomizil = selectedVerbindung.BankDomizil;
                    zahlungsverbindung.BankStrasse = selectedVerbindung.BankStrasse;
                    zahlungsverbindung.BankPLZ = selectedVerbindung.BankPLZ;
                    zahlungsverbindung.BankOrt = selectedVerbindung.BankOrt;
                    zahlungsverbindung.BankLand = selectedVerbindung.BankLand;
                    zahlungsverbindung.BankSwift = selectedVerbindung.BankSwift;
                    zahlungsverbindung.IsBank = selectedVerbindung.IsBank;
                }

                // In account entry on a red slip, the chosen connection itself replaces the one
                // just filled, and its Teilnehmernummer is adopted. SkipMatchingAccountTest is set
                // before AccountNextCommand runs, so the flag is in place for that run.
                if (selectedVerbindung != null && viewModel.Zahlung.ZahlungsArt == ZahlungsArt.RoterEinzahlungsschein && viewModel.IsEnteringAccount)
                {
                    viewModel.Zahlung.Teilnehmernummer = selectedVerbindung.Teilnehmernummer;
                    viewModel.Zahlung.Zahlungsverbindung = selectedVerbindung;
                    viewModel.SkipMatchingAccountTest = true;
                    viewModel.AccountNextCommand.Execute(null);
                }
                // The same steps apply to an orange slip. The two type conditions exclude each
                // other, so at most one of these branches runs.
                if (selectedVerbindung != null && viewModel.Zahlung.ZahlungsArt == ZahlungsArt.OrangerEinzahlungsschein && viewModel.IsEnteringAccount)
                {
                    viewModel.Zahlung.Teilnehmernummer = selectedVerbindung.Teilnehmernummer;
                    viewModel.Zahlung.Zahlungsverbindung = selectedVerbindung;
                    viewModel.SkipMatchingAccountTest = true;
                    viewModel.AccountNextCommand.Execute(null);
                }
            }


        }
    }
}

/*
 * Exposes the selected payment and the owning banking view model, both read-only, to the payment
 * edit command.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.Zahlungen
{
    public interface IEditZahlungCommandViewModel
    {
        IPayment SelectedZahlung { get; }
        BankingViewModel BankingViewModel { get; }
    }
}

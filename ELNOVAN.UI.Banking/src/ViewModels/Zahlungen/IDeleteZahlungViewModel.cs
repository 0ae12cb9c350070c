/*
 * Gives a delete command the selected payment, the owning view model and a read-only flag, all
 * get-only.
 */
using ELNOVAN.Common.Banking;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen
{
    public interface IDeleteZahlungViewModel
    {
        IPayment SelectedZahlung { get; }
        BankingViewModel BankingViewModel { get; }
        bool IsReadOnly { get; }
    }
}

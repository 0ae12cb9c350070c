/*
 * Exposes the payment list as an ObservableCollection, so adding or removing items raises change
 * notifications to bound views.
 */
using ELNOVAN.Common.Banking;
using System.Collections.ObjectModel;


namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen
{
    public interface ILoadZahlungViewModel
    {
        BankingViewModel BankingViewModel { get; }
        ObservableCollection<IPayment> ZahlungList { get; }
    }
}

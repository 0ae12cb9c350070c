/*
 * Gives the edit-accounting-data command the owning banking view model, the command itself and the
 * selected payment, which is settable here.
 */
using System.Windows.Input;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.CreatedPayments
{
    public interface IEditAccountingDataViewModel
    {
        BankingViewModel BankingViewModel { get; }
        IPayment SelectedZahlung { get; set; }

        ICommand EditAccountingDataCommand { get; }
    }
}

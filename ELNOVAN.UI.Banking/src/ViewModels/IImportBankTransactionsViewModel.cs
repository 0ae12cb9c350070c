/*
 * Lets code run the bank transaction filter asynchronously and reach the owning banking view
 * model.
 */
using System;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Banking.ViewModels
{
    public interface IImportBankTransactionsViewModel
    {
        /// <summary>
        /// The id defaults to null, so callers may omit it.
        /// </summary>
        Task ExecuteFilter(Guid? selectedKontoabgleichId = null);

        BankingViewModel BankingViewModel { get; }
    }
}

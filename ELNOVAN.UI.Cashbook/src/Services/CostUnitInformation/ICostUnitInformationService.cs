/*
 * Declares asynchronous reads: whether the accounting software is readable, cost units, nominal
 * accounts, accounting records, debit and credit totals over given records, and the cost unit
 * balance.
 */
using ELNOVAN.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Cashbook.Services.CostUnitInformation
{
  public interface ICostUnitInformationService 
  {
    Task<bool> CanReadFromAccountingSoftwareAsync();

    Task<List<Kostenkonto>> GetCostUnitsAsync();

    Task<List<Sachkonto>> GetNominalAccountsAsync();

    Task<List<WinBizBuchung>> GetAccountingDataAsync();

    Task<decimal> GetDebitFinancialAccountingAsync(List<WinBizBuchung> winBizAccounts);

    Task<decimal> GetCreditFinancialAccountingAsync(List<WinBizBuchung> winBizAccounts);

    Task<decimal> GetBalanceCostUnitsAsync();
  }
}

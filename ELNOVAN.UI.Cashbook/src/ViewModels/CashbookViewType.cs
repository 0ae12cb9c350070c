/*
 * Lists the cashbook's views. None is the default value, and commands set it while switching views
 * until the target view has been loaded.
 */
namespace ELNOVAN.UI.Cashbook.ViewModels
{
  public enum CashbookViewType
  {
    None,
    FinanceAccountCashbook,
    CreateNewFinanceAccount,
    NominalAccountList,
    CostUnitList,
    CostUnitInformation,
    VatList,
    BookingTemplatesList,
    JournalReporting,
    CostUnitReporting,
    VatCodeJournalReporting,
    StatementOfAccountReporting,
    JournalWithSaldoReporting,
    NominalAccountBasicsReporting,
    CostUnitBasicsReporting,
    VatCodeBasicsReporting,
    BookingTemplatesBasicsReporting
  }
}

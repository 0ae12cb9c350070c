/*
 * Static holder for the banking dialog service, which starts as a WpfDialogService; a null
 * assignment is ignored, so Instance is never null.
 */
using ELNOVAN.UI.Common.DialogService;

namespace ELNOVAN.UI.Banking.DialogService
{
  public static class BankingDialogService
  {
    private static IBankingDialogService instance = new WpfDialogService();

    public static IBankingDialogService Instance
    {
      get
      {
        return instance;
      }
      set
      {
        if (value != null)
        {
          instance = value;
        }
      }
    }
  }
}

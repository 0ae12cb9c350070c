/*
 * Switches the cashbook to the booking templates list once the data it needs is loaded. The view
 * type is set to None first. Only if the previous view may be deactivated does the loading happen:
 * the account, cost unit, VAT code and template caches are filled one after another, then the
 * templates for CurrentMandantID are fetched on a worker task, copied into the view model's
 * collection, and the edit box is reset to a blank template.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  public class OpenBookingTemplatesCommand : BaseAsyncCommand
  {
    #region Fields
    private readonly CashbookViewModel viewModel;
    #endregion

    #region Constructor
    public OpenBookingTemplatesCommand(CashbookViewModel viewModel)
    {
      this.viewModel = viewModel;
    }
    #endregion
    #region Implementation of BaseAsyncCommand

    public override bool CanExecute(object parameter)
    {
      return viewModel != null;
    }

    public override async Task ExecuteAsync(object parameter)
    {
      viewModel.CashbookViewType = CashbookViewType.None;

      if (viewModel.CouldDeactivateLastView)
      {
        viewModel.IsBusy = true;
        try
        {

        await CacheHelper.LoadAllActiveNominalAccountsAsync();
        await CacheHelper.LoadAllActiveCostUnitsAsync();
        await CacheHelper.LoadAllActiveVatCodesAsync();
        await CacheHelper.LoadAllActiveBookingTemplatesAsync();

        ELNOVAN.CP.Cashbook.Cashbook cashBook = new ELNOVAN.CP.Cashbook.Cashbook();
        var result = new OpenBookingTemplatesCommandResult();

        result.BookingTemplates = await Task.Run(() =>
        {
          return cashBook.GetBookingTemplates(SecurityUserCache.Current.CurrentMandantID);
        });

        viewModel.BookingTemplatesViewModel.BookingTemplates.Clear();

        if (result.BookingTemplates.Count > 0)
        {
          result.BookingTemplates.ForEach(a => viewModel.BookingTemplatesViewModel.BookingTemplates.Add(a));
        }

        // Clear the BuchungVorlage Box.
        viewModel.BookingTemplatesViewModel.CurrentBookingTemplate = new BuchungVorlage();

        }
        finally
        {
          // The busy flag is cleared even when a load throws. The exception then propagates and
          // the view type stays None, because the switch below runs only after a successful load.
          viewModel.IsBusy = false;
        }
        viewModel.CashbookViewType = CashbookViewType.BookingTemplatesList;
      }
    }
    #endregion


  }
}

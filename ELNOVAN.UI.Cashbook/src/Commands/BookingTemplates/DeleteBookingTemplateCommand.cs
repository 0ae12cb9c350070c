/*
 * Deletes the selected booking template in three steps. BeforeExecute raises the cashbook busy
 * flag. ExecuteAsync asks a new Cashbook instance to delete the view model's current template for
 * the cached security user and passes a DeleteBookingTemplateCommandResult on through the event
 * args. ExecuteAsyncCompleted applies the outcome: on success the template leaves the list and the
 * shared template cache is cleared, and on an error or a false result an alert is shown. Every
 * completion path lowers the busy flag again.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.ComponentModel;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  public class DeleteBookingTemplateCommand : BaseBackgroundWorkerCommand
  {
    #region Fields
    private readonly BookingTemplatesViewModel viewModel;
    #endregion

    #region Constructor
    public DeleteBookingTemplateCommand(BookingTemplatesViewModel viewModel)
    {
      this.viewModel = viewModel;
    }
    #endregion
    #region Implementation of BaseBackgroundWorkerCommand

    public override void BeforeExecute(object parameter)
    {
      base.BeforeExecute(parameter);
      // Set the busy indicator.
      this.viewModel.CashbookViewModel.IsBusy = true;
    }

    public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
    {
      ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
      var result = new DeleteBookingTemplateCommandResult();
      // Delete the Template in Data-Base and set the Result.
      result.SuccessfulDeleted = cashbook.DeleteBookingTemplate(this.viewModel.CurrentBookingTemplate, SecurityUserCache.Current);
      // Set the results in to the Event.
      eventArgs.Result = result;
    }

    public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
    {
      // An exception thrown in ExecuteAsync arrives here as e.Error; because the early return
      // skips the result handling, the busy flag has to be cleared on this branch too.
      if (e.Error != null)
      {
        DialogService.Current.Alert(CashbookLocalization.DeleteBookingTemplateError,
        CashbookLocalization.Delete, true);
        this.viewModel.CashbookViewModel.IsBusy = false;
        return;
      }

      var result = e.Result as DeleteBookingTemplateCommandResult;
      if (result != null)
      {
        if (result.SuccessfulDeleted) // Delete - Process was End Successful !!!.
        {
          // The reference is kept before CurrentBookingTemplate is replaced with a blank template,
          // because Remove needs the original object.
          var deletedBookingTemplate = this.viewModel.CurrentBookingTemplate;
          this.viewModel.CurrentBookingTemplate = new BuchungVorlage();
          this.viewModel.BookingTemplates.Remove(deletedBookingTemplate);
          // Set Template Cache to Null so it will update all next time it needed.
          AccountsCache.AllBookingTemplates = null;
        }
        else // Delete failed.
        {
          DialogService.Current.Alert(CashbookLocalization.DeleteBookingTemplateError,
          CashbookLocalization.Delete, true);
        }
      }
      // Busy indicator off.
      this.viewModel.CashbookViewModel.IsBusy = false;
    }

    public override bool CanExecute(object parameter)
    {
      // Only a template that exists and is not new can be deleted, so a template that was never
      // saved never reaches the delete call.
      return
      this.viewModel != null && this.viewModel.CurrentBookingTemplate != null && !this.viewModel.CurrentBookingTemplate.IsNew;
    }
    #endregion
  }
}

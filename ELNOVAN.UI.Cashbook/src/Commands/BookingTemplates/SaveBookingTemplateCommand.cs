/*
 * Saves a booking template and refreshes the view model's list from the store. ExecuteAsync fills
 * in the template's contra account and cost unit from free text and sets the selected entry kind.
 * It then saves the template through a new Cashbook instance and reloads all templates for
 * CurrentMandantID. ExecuteAsyncCompleted invalidates the template cache, rebuilds the list and
 * decides what the edit box shows next, and the busy flag raised in BeforeExecute is lowered at
 * the end of every completion.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  public class SaveBookingTemplateCommand : BaseBackgroundWorkerCommand
  {
    #region Fields
    private BookingTemplatesViewModel viewModel;
    /// <summary>
    /// The template passed to the constructor; when it is null, ExecuteAsync takes the view model's
    /// current template instead.
    /// </summary>
    private BuchungVorlage currentBookingTemplate;
    /// <summary>
    /// True when no template was passed in, so the edit box is cleared after a successful save.
    /// </summary>
    private bool createNewAfterSaving;
    #endregion
    #region Constructor
    public SaveBookingTemplateCommand(BookingTemplatesViewModel viewModel, BuchungVorlage currentAccountEntry = null)
    {
      this.viewModel = viewModel;
      this.createNewAfterSaving = currentAccountEntry == null;
      this.currentBookingTemplate = currentAccountEntry;
    }
    #endregion
    #region Implementation of BaseBackgroundWorkerCommand

    public override void BeforeExecute(object parameter)
    {
      base.BeforeExecute(parameter);
      this.viewModel.CashbookViewModel.IsBusy = true;
    }

    public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
    {
      var result = new SaveBookingTemplateCommandResult();

      if (this.currentBookingTemplate == null)
      {
        this.currentBookingTemplate = this.viewModel.CurrentBookingTemplate;
      }

      // Typed text fills a field only when the template's own value is empty. For example, an
      // empty Gegenkonto with ContraAccountText "1020" becomes "1020", while an existing
      // Gegenkonto is kept.
      if (string.IsNullOrEmpty(this.currentBookingTemplate.Gegenkonto) && !string.IsNullOrWhiteSpace(this.viewModel.ContraAccountText))
      {
        this.currentBookingTemplate.Gegenkonto = this.viewModel.ContraAccountText;
      }
      if (string.IsNullOrEmpty(this.currentBookingTemplate.Kostenträger) && !string.IsNullOrWhiteSpace(this.viewModel.CostUnitText))
      {
        this.currentBookingTemplate.Kostenträger = this.viewModel.CostUnitText;
      }

      this.currentBookingTemplate.AccountEntryKind = viewModel.SelectedAccountEntryKind.AccountEntryKind;

      ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
      // The template prepared above, with the fields filled in, is the one saved here.
      result.BookingTemplate = cashbook.SaveBookingTemplate(this.currentBookingTemplate, SecurityUserCache.Current);
      result.BookingTemplates = cashbook.GetBookingTemplates(SecurityUserCache.Current.CurrentMandantID);

      eventArgs.Result = result;
    }

    public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
    {
      // A background error is treated like a missing result: the list stays as it is, but the
      // reset of fields and of the busy flag below still runs.
      var result = e.Error == null ? e.Result as SaveBookingTemplateCommandResult : null;
      if (result != null)
      {
        AccountsCache.AllBookingTemplates = null;

        if (this.viewModel.CurrentBookingTemplate != null)
        {
          ((BusinessObject)this.viewModel.CurrentBookingTemplate).ResetChanges();
        }

        // The flag is raised only around Clear and lowered before the fresh templates are added.
        this.viewModel.IgnoreUpdatingCurrentAccountEntry = true;
        this.viewModel.BookingTemplates.Clear();
        this.viewModel.IgnoreUpdatingCurrentAccountEntry = false;

        if (result.BookingTemplates != null)
        {
          result.BookingTemplates.ForEach(b => viewModel.BookingTemplates.Add(b));
        }

        // A saved template that reports errors stays in the edit box so the errors remain visible.
        // Otherwise LastBookingTemplate is set to the reloaded entry with the same
        // BuchungVorlageID, or to null if none matches.
        if (result.BookingTemplate != null && result.BookingTemplate.HasErrors)
        {
          this.viewModel.CurrentBookingTemplate = result.BookingTemplate;
        }
        else
        {
          if (result.BookingTemplate != null)
          {
            this.viewModel.LastBookingTemplate = result.BookingTemplates.ToList().Find(b => b.BuchungVorlageID == result.BookingTemplate.BuchungVorlageID);
          }

          if (this.createNewAfterSaving)
          {
            this.viewModel.CurrentBookingTemplate = new BuchungVorlage();
          }
        }
      }

      // Resetting these fields makes every later run use the view model's current template and
      // clear the edit box after saving, whatever was passed to the constructor.
      this.currentBookingTemplate = null;
      this.createNewAfterSaving = true;
      this.viewModel.CashbookViewModel.IsBusy = false;
      // Re-evaluate the commands so saving can be run again.
      CommandManager.InvalidateRequerySuggested();
    }

    public override bool CanExecute(object parameter)
    {
      return viewModel != null && viewModel.CurrentBookingTemplate != null && !viewModel.CurrentBookingTemplate.HasErrors;
    }
    #endregion
  }
}

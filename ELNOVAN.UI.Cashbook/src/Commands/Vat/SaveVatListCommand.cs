/*
 * Saves the changed VAT codes of the VAT list on a background worker. CanExecute requires at least
 * one code with HasChanges and a view model that is not busy. BeforeExecute sets the busy flag,
 * ExecuteAsync sends only the changed codes, and ExecuteAsyncCompleted handles the outcome.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.ViewModels.Vat;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using log4net;
using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace ELNOVAN.UI.Cashbook.Commands.Vat
{
   public class SaveVatListCommand : BaseBackgroundWorkerCommand
   {
      private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      private VatListViewModel viewModel;

      public SaveVatListCommand(VatListViewModel viewModel)
      {
         this.viewModel = viewModel;
      }

      public override bool CanExecute(object parameter)
      {
         if (viewModel != null)
         {
            if (this.viewModel.AllVatCodes.Any(c => c.HasChanges))
            {
               // The busy check blocks a second save while one is still running.
               return !viewModel.IsBusy;
            }

         }

         return false;
      }

      public override void BeforeExecute(object parameter)
      {
         base.BeforeExecute(parameter);

         this.viewModel.IsBusy = true;
      }

      public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
      {
         ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();

         // ToList captures the changed codes at the moment the worker runs.
         eventArgs.Result = cashbook.SaveVatCodes(this.viewModel.AllVatCodes.Where(c => c.HasChanges).ToList());
      }

      public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
      {
         if (e.Error != null)
         {
            // The exception is only logged; the user sees no dialog.
            log.Warn($"SaveVatListCommand: Saving the VAT codes failed. Message: {e.Error.Message}, StackTrace: {e.Error.StackTrace}.");
            this.viewModel.IsBusy = false;
            return;
         }

         if (e.Result is Boolean)
         {
            if ((Boolean)e.Result)
            {
               // The busy flag is not cleared in this branch.
               this.viewModel.LoadAllVatCodes();
               // The cached VAT code list is dropped, so it no longer holds the codes from before
               // the save.
               AccountsCache.AllActiveVatCodes = null;
            }
            else
            {
               this.viewModel.IsBusy = false;
            }
         }
      }
   }
}

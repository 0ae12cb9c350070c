/*
 * Copies one property, named by the string command parameter, from LastAccountEntry onto
 * CurrentAccountEntry by reflection. For the properties Gegenkonto, Kostenträger and SteuerCode it
 * also updates the view model's matching selection from AccountsCache, so the selection controls
 * show the copied value.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Reflection;

namespace ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook
{
   public class RepeatDataFromLastAccountEntryCommand : BaseCommand
   {
      private readonly FinanceAccountCashbookViewModel viewModel;

      public RepeatDataFromLastAccountEntryCommand(FinanceAccountCashbookViewModel viewModel)
      {
         this.viewModel = viewModel;
      }

      public override bool CanExecute(object parameter)
      {
         // The parameter must be a non-blank property name, and both entries must exist.
         return viewModel != null &&
                !String.IsNullOrWhiteSpace(parameter as String) &&
                viewModel.LastAccountEntry != null &&
                viewModel.CurrentAccountEntry != null;
      }

      public override void Execute(object parameter)
      {
         // Execute repeats the check, so a direct call without a name or without entries does
         // nothing.
         if (CanExecute(parameter))
         {
            String property = parameter as String;

            if (property != null)
            {
               // GetProperty finds only public properties and matches the name case-sensitively;
               // an unknown name yields null and nothing is copied. The property is taken from
               // LastAccountEntry's runtime type and written to CurrentAccountEntry, so both must
               // be of compatible types.
               PropertyInfo pi = viewModel.LastAccountEntry.GetType().GetProperty(property);
               if (pi != null)
               {
                  Object lastValue = pi.GetValue(viewModel.LastAccountEntry);

                  pi.SetValue(viewModel.CurrentAccountEntry, lastValue);

                  // For Gegenkonto with last value "1000", the current entry gets "1000",
                  // SelectedContraAccount becomes the cached account with KontoNr "1000", or null
                  // if absent, and SelectedContraAccountNr is "1000". A null value fails the
                  // String test and leaves the selection untouched.
                  if (property == "Gegenkonto" && lastValue is String)
                  {
                     viewModel.SelectedContraAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == (String)lastValue);
                     viewModel.SelectedContraAccountNr = lastValue as String;
                  }

                  if (property == "Kostenträger" && lastValue is String)
                  {
                     viewModel.SelectedCostUnit = AccountsCache.AllActiveCostUnits.Find(s => s.KontoNr == (String)lastValue);
                     viewModel.SelectedCostUnitNr = lastValue as String;
                  }

                  if (property == "SteuerCode" && lastValue is String)
                  {
                     // Only the selection is set for VAT; there is no separate number field here.
                     viewModel.SelectedVat = AccountsCache.AllActiveVatCodes.Find(v => v.Code == (String)lastValue);
                  }
               }
            }
         }
      }
   }
}

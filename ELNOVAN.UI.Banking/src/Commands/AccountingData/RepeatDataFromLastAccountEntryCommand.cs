/*
 * Copies one property of the last saved entry onto the entry being edited. The command parameter
 * names the property, and the copy is done by reflection. For the contra account, the cost unit
 * and the VAT code, it also sets the matching selected item on the view model from the
 * active-account caches, so the selection agrees with the copied value.
 */
using ELNOVAN.Common.Interfaces;
using ELNOVAN.UI.Banking.ViewModels.AccountingData;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Banking.Commands.AccountingData
{
    public class RepeatDataFromLastAccountEntryCommand : BaseCommand
    {
        private readonly AccountingDataViewModel viewModel;

        public RepeatDataFromLastAccountEntryCommand(AccountingDataViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // The parameter must be a non-blank string holding a property name; null, empty or
            // whitespace gives false.
            return this.viewModel != null && !string.IsNullOrWhiteSpace(parameter as string) && this.viewModel.LastAccountEntry != null && this.viewModel.CurrentAccountEntry != null;
        }

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                var propertyName = parameter as string;

                if (propertyName != null)
                {
                    // The lookup uses LastAccountEntry's runtime type and finds only public
                    // properties; an unknown name returns null and the command then does nothing.
                    var property = this.viewModel.LastAccountEntry.GetType().GetProperty(propertyName);
                    if (property != null)
                    {
                        var lastValue = property.GetValue(this.viewModel.LastAccountEntry);
                        property.SetValue(this.viewModel.CurrentAccountEntry, lastValue);

                        // Each of these lookups happens only when the copied value is a string; a
                        // null value leaves the selection unchanged. For example, "Gegenkonto"
                        // with "1020" sets the entry field and SelectedContraAccountNr to "1020"
                        // and selects the active nominal account with that KontoNr, or null if no
                        // such account is active.
                        if (propertyName == "Gegenkonto" && lastValue is string)
                        {
                            this.viewModel.SelectedContraAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == (string)lastValue);
                            this.viewModel.SelectedContraAccountNr = lastValue as string;
                        }

                        if (propertyName == "Kostenträger" && lastValue is string)
                        {
                            this.viewModel.SelectedCostUnit = AccountsCache.AllActiveCostUnits.Find(s => s.KontoNr == (string)lastValue);
                            this.viewModel.SelectedCostUnitNr = lastValue as string;
                        }

                        if (propertyName == "SteuerCode" && lastValue is string)
                        {
                            // Only the VAT item is set here; there is no separate number field for
                            // it.
                            this.viewModel.SelectedVat = AccountsCache.AllActiveVatCodes.Find(v => v.Code == (string)lastValue);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Cancels the submit-payments flow by switching the banking view back to the view stored in
 * CommingFromViewType. When that view is SubmitPayments itself, it also puts the sub-view back on
 * SelectPayments, selects the first Hausbank entry and reloads the Zahlung list.
 */
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Banking.Commands.SubmitPayments
{
    public class CancelSubmitPaymentsCommand : BaseCommand
    {
        private readonly SubmitPaymentsViewModel viewModel;

        public CancelSubmitPaymentsCommand(SubmitPaymentsViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null;
        }

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                this.viewModel.BankingViewModel.BankingViewType = this.viewModel.CommingFromViewType;

                if (this.viewModel.CommingFromViewType == BankingViewType.SubmitPayments)
                {
                    // LoadDataWhenActivated is false while SubmitPaymentsViewType changes and true
                    // again right after it. The list is then loaded explicitly below, once the
                    // first Hausbank item, if any, is selected.
                    this.viewModel.SelectPaymentsViewModel.LoadDataWhenActivated = false;
                    this.viewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
                    this.viewModel.SelectPaymentsViewModel.LoadDataWhenActivated = true;

                    // With an empty HausbankItemList the current Hausbank selection is left as it
                    // was.
                    if (this.viewModel.SelectPaymentsViewModel.HausbankItemList.Count > 0)
                    {
                        this.viewModel.SelectPaymentsViewModel.SelectedHausbankListItem = this.viewModel.SelectPaymentsViewModel.HausbankItemList[0];
                    }

                    this.viewModel.SelectPaymentsViewModel.LoadZahlungList();
                }
            }
        }
    }
}

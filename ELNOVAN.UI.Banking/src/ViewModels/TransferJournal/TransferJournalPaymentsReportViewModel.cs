/*
 * Builds the Telerik report source for one transmitted stack and offers a single back entry to the
 * journal overview. SetPayments puts the payments, and a switched-off execution-date change, on
 * static ReportManager properties. Only the title, transmission date and flag go in as report
 * parameters.
 */
using System.Collections.Generic;
using System.Windows.Input;

using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Reports;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Reporting;

namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    /// <summary>
    /// The payments report of a transmitted stack, as it was transmitted (no valuta shift).
    /// </summary>
    public class TransferJournalPaymentsReportViewModel : BankingViewModelBase
    {
        private ReportSource reportSource;

        public TransferJournalPaymentsReportViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            BackCommand = new RelayCommand(p => BankingViewModel.TransferJournalViewModel.TransferJournalViewType = TransferJournalViewType.TransferJournalOverview);
        }

        public ReportSource ReportSource
        {
            get => reportSource;
            private set => Set(() => ReportSource, ref reportSource, value);
        }

        public ICommand BackCommand { get; }

        public override void Activated()
        {
            base.Activated();
            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuCancel, BackCommand));
        }

        public void SetPayments(Stapel stapel, List<IPayment> payments)
        {
            // ChangeExecutionDate is static, so this setting holds for anything that reads
            // ReportManager afterwards, not for this source alone.
            ReportManager.ChangeExecutionDate = false;
            ReportManager.Payments = payments;
            // The report is named by its assembly-qualified type name, from which TypeReportSource
            // creates it.
            var source = new TypeReportSource { TypeName = typeof(PaymentsReport).AssemblyQualifiedName };
            source.Parameters.Add("titel", stapel.BankName);
            // The date goes in as text, formatted as a short date in the current culture.
            source.Parameters.Add("übermittlungsdatum", stapel.UebermittlungsDatum.ToShortDateString());
            source.Parameters.Add("hasChangedExecutionDate", false);
            // Assigned last, so the change is raised only once the source is complete.
            ReportSource = source;
        }
    }
}

using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;
    /// <summary>
    /// Asks how the payments of a house bank are transmitted: as a file by hand or online;
    /// closing the window leaves Cancel.
    /// </summary>
    public class PaymentBankInstituteDialogViewModel : BaseViewModel
    {
        private Hausbank selectedHausbank;
        private PaymentBankInstituteDialogResult dialogResult;

        public Hausbank SelectedHausbank
        {
            get => selectedHausbank;
            set => Set(() => SelectedHausbank, ref selectedHausbank, value);
        }

        public PaymentBankInstituteDialogResult DialogResult
        {
            get => dialogResult;
            set => Set(() => DialogResult, ref dialogResult, value);
        }
    }
}

namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class PaymentBankInstituteDialogViewModel : BaseViewModel
    {
        
    }
}

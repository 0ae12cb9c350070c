namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditQrPaymentAddressDialog
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class EditQrPaymentAddressDialogViewModel : BaseViewModel
    {
        
    }
}

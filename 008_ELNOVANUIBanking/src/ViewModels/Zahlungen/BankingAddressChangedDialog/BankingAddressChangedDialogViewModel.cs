namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.BankingAddressChangedDialog
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class BankingAddressChangedDialogViewModel : BaseViewModel
    {
        
    }
}

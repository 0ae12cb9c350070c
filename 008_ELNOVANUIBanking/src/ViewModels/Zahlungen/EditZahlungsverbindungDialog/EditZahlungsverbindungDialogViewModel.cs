namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditZahlungsverbindungDialog
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class EditZahlungsverbindungDialogViewModel : BaseViewModel
    {
        
    }
}

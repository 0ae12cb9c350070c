namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class EditZahlungViewModel : BankingViewModelBase
    {
        public EditZahlungViewModel(BankingViewModel b) : base(b) { }
    }
}

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.QrEinzahlungsschein
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class QrEinzahlungsscheinViewModel : BankingViewModelBase
    {
        public QrEinzahlungsscheinViewModel(BankingViewModel b) : base(b) { }
    }
}

namespace ELNOVAN.UI.Banking.ViewModels.Kontoabgleich
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class KontoabgleichViewModel : BankingViewModelBase
    {
        public KontoabgleichViewModel(BankingViewModel b) : base(b) { }
    }
}

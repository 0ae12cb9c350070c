namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class EinzahlungsscheinViewModelBase : BankingViewModelBase
    {
        public EinzahlungsscheinViewModelBase(BankingViewModel b) : base(b) { }
    }
}

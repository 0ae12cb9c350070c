/*
 * Activation hooks the base class's property-change handlers, starts a new payment via
 * InitNewZahlung(false), and only then runs base activation.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Extensions;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base
{
    public abstract class NonEinzahlungscheinViewModelBase : EinzahlungsscheinViewModelBase
    {
        public NonEinzahlungscheinViewModelBase(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        public override void Activated()
        {
            PropertyChanging += OnPropertyChanging;
            PropertyChanged += OnPropertyChanged;

            // The flag is read before it is cleared below, so LastViewType is captured only once
            // per new slip.
            if (IsNewEinzahlungsschein)
            {
                LastViewType = BankingViewModel.BankingViewType;
            }

            IsNewEinzahlungsschein = false;

            InitNewZahlung(false);

            base.Activated();
        }   
    }
}

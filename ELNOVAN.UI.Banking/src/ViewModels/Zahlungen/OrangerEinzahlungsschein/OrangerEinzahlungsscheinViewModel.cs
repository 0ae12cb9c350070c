/*
 * An EinzahlungsscheinViewModelBase variant whose only addition is its own Next command, bound to
 * this instance.
 */
using ELNOVAN.UI.Banking.Commands.Zahlungen.OrangerEinzahlungsschein;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.OrangerEinzahlungsschein
{
    public class OrangerEinzahlungsscheinViewModel : EinzahlungsscheinViewModelBase
    {
        public OrangerEinzahlungsscheinViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            // Assigned in the constructor, so it exists before any activation.
            AccountNextCommand = new OrangerEinzahlungsscheinNextCommand(this);
        }
    }
}

/*
 * Routes a stored payment to the entry screen of its kind. The constructor builds the six screen
 * view models once, all sharing the parent banking view model, and EditPayment reuses them. It
 * switches the parent's view type, then loads into the chosen screen the payment, the view it came
 * from, the read-only flag and a cleared account-entry state. QR payments take their own path,
 * since their screen holds a QrPayment rather than a Zahlung.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.IpiBeleg;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.OrangerEinzahlungsschein;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.QrEinzahlungsschein;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.RoterEinzahlungsschein;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.ZahlungAusland;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.ZahlungInland;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen
{
    /// <summary>
    /// Holds the entry screens of the six payment kinds shown inside the payment view, and opens a
    /// stored payment in the screen of its kind.
    /// </summary>
    public class EditZahlungViewModel : BankingViewModelBase
    {
        public EditZahlungViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            OrangerEinzahlungsscheinViewModel = new OrangerEinzahlungsscheinViewModel(bankingViewModel);
            RoterEinzahlungsscheinViewModel = new RoterEinzahlungsscheinViewModel(bankingViewModel);
            ZahlungInlandViewModel = new ZahlungInlandViewModel(bankingViewModel);
            ZahlungAuslandViewModel = new ZahlungAuslandViewModel(bankingViewModel);
            IpiBelegViewModel = new IpiBelegViewModel(bankingViewModel);
            QrEinzahlungsscheinViewModel = new QrEinzahlungsscheinViewModel(bankingViewModel);
        }

        public OrangerEinzahlungsscheinViewModel OrangerEinzahlungsscheinViewModel { get; }

        public RoterEinzahlungsscheinViewModel RoterEinzahlungsscheinViewModel { get; }

        public ZahlungInlandViewModel ZahlungInlandViewModel { get; }

        public ZahlungAuslandViewModel ZahlungAuslandViewModel { get; }

        public IpiBelegViewModel IpiBelegViewModel { get; }

        public QrEinzahlungsscheinViewModel QrEinzahlungsscheinViewModel { get; }

        /// <summary>
        /// Shows the screen of the payment's kind, then hands it the payment, as the screen starts
        /// a new payment when it is shown.
        /// </summary>
        public void EditPayment(IPayment payment, BankingViewType lastViewType, bool isReadOnly)
        {
            // QR bills are tested first because their screen derives from BankingViewModelBase,
            // not EinzahlungsscheinViewModelBase, so they cannot go through the switch below.
            if (payment is QrPayment qrPayment)
            {
                BankingViewModel.BankingViewType = BankingViewType.QrEinzahlungsschein;
                QrEinzahlungsscheinViewModel.QrPayment = qrPayment;
                // The QR screen's cancel command goes back to this view.
                QrEinzahlungsscheinViewModel.LastViewType = lastViewType;
                QrEinzahlungsscheinViewModel.IsReadOnly = isReadOnly;
                QrEinzahlungsscheinViewModel.IsEnteringAccount = false;
                return;
            }

            var zahlung = payment as Zahlung;
            // A payment that is neither a QrPayment nor a Zahlung leaves the current view
            // unchanged.
            if (zahlung == null)
            {
                return;
            }

            EinzahlungsscheinViewModelBase viewModel;
            BankingViewType viewType;
            switch (zahlung.ZahlungsArt)
            {
                case ZahlungsArt.RoterEinzahlungsschein:
                    viewModel = RoterEinzahlungsscheinViewModel;
                    viewType = BankingViewType.RoterEinzahlungsschein;
                    break;
                case ZahlungsArt.ZahlungInland:
                    viewModel = ZahlungInlandViewModel;
                    viewType = BankingViewType.ZahlungInland;
                    break;
                case ZahlungsArt.ZahlungAusland:
                    viewModel = ZahlungAuslandViewModel;
                    viewType = BankingViewType.ZahlungAusland;
                    break;
                case ZahlungsArt.Ipi:
                    viewModel = IpiBelegViewModel;
                    viewType = BankingViewType.IpiBeleg;
                    break;
                // Every kind not named above opens in the orange slip screen; for example,
                // ZahlungsArt.Ipi maps to IpiBelegViewModel and BankingViewType.IpiBeleg, while
                // any unlisted value lands here.
                default:
                    viewModel = OrangerEinzahlungsscheinViewModel;
                    viewType = BankingViewType.OrangerEinzahlungsschein;
                    break;
            }

            // Cleared before the view type changes, so the flag already marks an existing payment
            // by the time the screen is shown.
            viewModel.IsNewEinzahlungsschein = false;
            BankingViewModel.BankingViewType = viewType;
            viewModel.Zahlung = zahlung;
            viewModel.LastViewType = lastViewType;
            viewModel.IsReadOnly = isReadOnly;
            // The screens are created once and reused, so each edit resets account entry left over
            // from an earlier use of the same screen.
            viewModel.IsEnteringAccount = false;
        }
    }
}

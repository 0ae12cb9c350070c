using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.BankingAddressChangedDialog
{
    /// <summary>
    /// Tells the user that the payee's stored address differs from the entered one, and lists the
    /// payment connections stored for the participant number.
    /// </summary>
    public class BankingAddressChangedDialogViewModel : BaseViewModel
    {
        private readonly ObservableCollection<Zahlungsverbindung> zahlungsverbindungList = new ObservableCollection<Zahlungsverbindung>();
        private string teilnehmerNummer;
        private ZahlungsArt zahlungsArt;

        public string TeilnehmerNummer
        {
            get => teilnehmerNummer;
            set => Set(() => TeilnehmerNummer, ref teilnehmerNummer, value);
        }

        public ZahlungsArt ZahlungsArt
        {
            get => zahlungsArt;
            set => Set(() => ZahlungsArt, ref zahlungsArt, value);
        }

        public ObservableCollection<Zahlungsverbindung> ZahlungsverbindungList => zahlungsverbindungList;

        /// <summary>
        /// Loads the stored connections of the participant number and payment kind.
        /// </summary>
        public async Task ActivateAsync()
        {
            List<Zahlungsverbindung> list = await Task.Run(() =>
                new CP.Banking.Banking().FindAnyZahlungsverbindung(SecurityUserCache.Current, TeilnehmerNummer, ZahlungsArt));
            ZahlungsverbindungList.Clear();
            list?.ForEach(ZahlungsverbindungList.Add);
        }
    }
}

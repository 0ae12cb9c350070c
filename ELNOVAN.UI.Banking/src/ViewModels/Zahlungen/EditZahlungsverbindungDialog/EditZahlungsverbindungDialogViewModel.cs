/*
 * Backs the dialog that edits one stored payment connection; SaveAsync sends it to the banking
 * service for the current security user and keeps the object the service returns.
 */
using System.Threading.Tasks;

using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditZahlungsverbindungDialog
{
    /// <summary>
    /// Edits a stored payment connection (payee and bank); OK saves it.
    /// </summary>
    public class EditZahlungsverbindungDialogViewModel : BaseViewModel
    {
        private Zahlungsverbindung zahlungsverbindung;

        public Zahlungsverbindung Zahlungsverbindung
        {
            get => zahlungsverbindung;
            set => Set(() => Zahlungsverbindung, ref zahlungsverbindung, value);
        }

        public Task ActivateAsync()
        {
            return Task.CompletedTask;
        }

        public async Task SaveAsync()
        {
            if (Zahlungsverbindung != null)
            {
                // The update runs through Task.Run, off the calling thread; its result replaces
                // the property, raising a change so the bound dialog shows what the update
                // returned.
                Zahlungsverbindung = await Task.Run(() => new CP.Banking.Banking().UpdateZahlungsverbindung(SecurityUserCache.Current, Zahlungsverbindung));
            }
        }
    }
}

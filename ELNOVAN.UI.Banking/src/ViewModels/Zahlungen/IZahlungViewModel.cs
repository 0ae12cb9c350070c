/*
 * Extends the base view model with starting a new payment, where two-way entering defaults to
 * true.
 */
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen
{
    public interface IZahlungViewModel : IBaseViewModel
    {
        void InitNewZahlung(bool isTwoWayEntering = true);
    }
}

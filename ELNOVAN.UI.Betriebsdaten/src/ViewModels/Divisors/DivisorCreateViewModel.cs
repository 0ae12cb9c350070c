/*
 * Prepares the divisor view model for creating a new entry: once the base activation has run, the
 * current entry is replaced by an empty DivisorListItem, so the form starts blank.
 */
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors
{
    public class DivisorCreateViewModel : DivisorEditBaseViewModel
    {
        #region Constructor
        public DivisorCreateViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        { }
        #endregion


        #region Methods

        public override void Activated()
        {
            base.Activated();
            DivisorListItemEntry = new DivisorListItem(); // Leeren Eintrag für Neuanlage
        }

        #endregion
    }
}

/*
 * Prepares the divisor view model for editing an existing entry. On activation it works out
 * whether the entry counts as coming from DaldaRia, using the overview's flag and the entry's
 * account number. Once all data is loaded, it sets the six combo box selections from the entry's
 * stored type and unit codes.
 */
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors
{
    public class DivisorEditViewModel : DivisorEditBaseViewModel
    {
        #region Constructor
        public DivisorEditViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        { }
        #endregion

        public override void Activated()
        {
            var ktoNr = 0;
            // The account number counts as a number only if it is non-empty, has at least four
            // characters and parses as an int; for example "6500" gives 6500, while "123" does not
            // count.
            var isNumber = !string.IsNullOrEmpty(DivisorListItemEntry?.KostenkontoNr) &&
                           DivisorListItemEntry?.KostenkontoNr.Length >= 4 &&
                int.TryParse(DivisorListItemEntry?.KostenkontoNr, out ktoNr);

            // The flag is kept only when the overview's flag is set and the account number is not
            // a number of 7000 or more; "6500" keeps it, "7100" clears it.
            IsDivisorFromDaldaRia = BetriebsdatenViewModel.DivisorOverviewViewModel.IsDivisorFromDaldaRia &&
                                     (!isNumber || ktoNr < 7000);
            // The flag is set before the base activation runs, so it already holds its new value
            // there.
            base.Activated();
        }

        protected override void OnAllDataLoaded()
        {
            base.OnAllDataLoaded();

            // Im Edit-Modus die Combboxen richtig einstellen
            if (DivisorListItemEntry != null)
            {
                // IsActivating stays true while the six selections below are assigned and is
                // cleared once they are done.
                IsActivating = true;

                // Find returns null when no element code matches, and the selection then keeps its
                // previous value; the same holds for every lookup below.
                var umfangType = DivisorTypes.Find(u => u.ElementCode == DivisorListItemEntry.DivisorUmfangType);
                if (umfangType != null)
                {
                    SelectedDivisorUmfang = umfangType;
                }
                var umfangUnit = DivisorUnitTypes.Find(u => u.ElementCode == DivisorListItemEntry.DivisorUmfangUnit);
                if (umfangUnit != null)
                {
                    SelectedDivisorUnitUmfang = umfangUnit;
                }

                var leistungType = DivisorTypes.Find(u => u.ElementCode == DivisorListItemEntry.DivisorLeistungType);
                if (leistungType != null)
                {
                    SelectedDivisorLeistung = leistungType;
                }
                var leistungUnit = DivisorUnitTypes.Find(u => u.ElementCode == DivisorListItemEntry.DivisorLeistungUnit);
                if (leistungUnit != null)
                {
                    SelectedDivisorUnitLeistung = leistungUnit;
                }

                var freeType = DivisorTypes.Find(u => u.ElementCode == DivisorListItemEntry.DivisorFreeType);
                if (freeType != null)
                {
                    SelectedDivisorFree = freeType;
                }
                var freeUnit = DivisorUnitTypes.Find(u => u.ElementCode == DivisorListItemEntry.DivisorFreeUnit);
                if (freeUnit != null)
                {
                    SelectedDivisorUnitFree = freeUnit;
                }

                IsActivating = false;
            }
        }
    }
}

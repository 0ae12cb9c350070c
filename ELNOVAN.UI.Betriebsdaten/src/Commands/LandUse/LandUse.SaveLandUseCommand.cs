/*
 * Saves the land-use total of one editable land-use row, passed as the command parameter, through
 * the Betriebsdaten service. A row without a stored record gets a new one, filled from its element
 * code, title, and the current year and MandantID from the user cache. The area is then copied in
 * and the record is saved.
 */
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Threading.Tasks;
using ELNOVAN.UI.Betriebsdaten.Model.LandUse;

namespace ELNOVAN.UI.Betriebsdaten.Commands.LandUse
{
    public class SaveLandUseCommand : BaseLockableAsyncCommand
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is EditableLandUseItem && base.CanExecute(parameter);
        }

        public override async Task ExecuteAsync(object parameter)
        {
            if (CanExecute(parameter))
            {
                EditableLandUseItem item = (EditableLandUseItem)parameter;
                var bodennutzung = item.Bodennutzung;

                ELNOVAN.CP.Betriebsdaten.Betriebsdaten service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
                
                // Later runs reuse the record put back on the item below, so no second record is
                // created.
                if (bodennutzung == null)
                {
                    bodennutzung = new ELNOVAN.Common.Betriebsdaten.Bodennutzung();
                    bodennutzung.ElementCode = item.ElementCode;
                    bodennutzung.Bezeichnung = item.Title;
                    bodennutzung.GeschaeftsJahr = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentYear;
                    bodennutzung.MandantID = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID;
                }

                bodennutzung.Flaeche = item.TotalLandUse;

                bodennutzung = await service.SaveBodennutzungAsync(SecurityUserCache.Current, bodennutzung);

                // A null reply leaves the item's previous record unchanged and shows nothing.
                if (bodennutzung != null)
                {
                    // The returned record is kept even when it has errors, and the alert shows
                    // only a generic text, not the error details.
                    item.Bodennutzung = bodennutzung;
                    if (bodennutzung.HasErrors)
                    {
                        DialogService.Current.Alert(BetriebsdatenLocalization.LandUseItemCannotBeSavedDescription, BetriebsdatenLocalization.LandUseItemCannotBeSavedTitle, false);
                    }
                }
            }
        }
    }
}

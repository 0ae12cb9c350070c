/*
 * Saves one table row of a land-use breakdown, passed as the command parameter, as a detail record
 * under the element code of the editable land-use item given at construction. CanExecute skips
 * rows flagged SuppressSaving. A missing detail record is created with that element code and with
 * the current year and MandantID. On every save, the cost-unit number and description, both areas
 * and the yield are copied from the row. The service reply replaces the row's record, and its
 * error text is shown when it has errors.
 */
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.Model.LandUse;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Commands.LandUse
{
    public class SaveLandUseDetailCommand : BaseLockableAsyncCommand
    {
        private EditableLandUseItem editableLandUseItem;

        public SaveLandUseDetailCommand(EditableLandUseItem editableLandUseItem)
        {
            this.editableLandUseItem = editableLandUseItem;
        }

        public override bool CanExecute(object parameter)
        {
            // The cast runs only after the type test has passed, because && short-circuits. The
            // base lock check comes last.
            return parameter is LandUseTableItem && editableLandUseItem != null && ! ((LandUseTableItem)parameter).SuppressSaving
                && base.CanExecute(parameter);
        }

        public override async Task ExecuteAsync(object parameter)
        {
            if (CanExecute(parameter))
            {
                LandUseTableItem item = (LandUseTableItem)parameter;
                var bodennutzungDetail = item.BodennutzungDetail;

                ELNOVAN.CP.Betriebsdaten.Betriebsdaten service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();

                if (bodennutzungDetail == null)
                {
                    bodennutzungDetail = new ELNOVAN.Common.Betriebsdaten.BodennutzungDetail();
                    bodennutzungDetail.ElementCode = this.editableLandUseItem.ElementCode;
                    bodennutzungDetail.GeschaeftsJahr = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentYear;
                    bodennutzungDetail.MandantID = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID;
                }
                // Without a Kostenträger, both cost fields are written as empty strings, which
                // clears values from an earlier save.
                bodennutzungDetail.Kostenträger = item.Kostenträger != null ? item.Kostenträger.KostenkontoNr : string.Empty;
                bodennutzungDetail.Description = item.Kostenträger != null ? item.Kostenträger.Description : string.Empty;
                bodennutzungDetail.Flaeche = item.Flaeche; 
                bodennutzungDetail.ZusatzFläche = item.ZusatzFläche; 
                bodennutzungDetail.NaturalErtrag = item.NaturalErtrag; 
                
                bodennutzungDetail = await service.SaveBodennutzungDetailAsync(SecurityUserCache.Current, bodennutzungDetail);

                // A null reply keeps the row's previous record. A reply with errors is still
                // stored on the row, so the row matches what the service returned.
                if (bodennutzungDetail != null)
                {
                    item.BodennutzungDetail = bodennutzungDetail;
                    if (bodennutzungDetail.HasErrors)
                    {
                        string errors = bodennutzungDetail.GetAllErrorsAsString();
                        DialogService.Current.Alert(errors, BetriebsdatenLocalization.LandUseItemCannotBeSavedTitle, false);
                    }
                }
            }
        }
    }
}

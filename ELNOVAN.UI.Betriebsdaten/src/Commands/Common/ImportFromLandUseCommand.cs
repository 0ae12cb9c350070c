/*
 * Computes cost-unit divisors for the current year from land-use details. It loads active cost
 * units into the cache, fetches the year's land-use details and divisors, and groups the details
 * by Kostenträger. For each group it writes two divisors: Umfang with the summed area as an
 * override, and Leistung with the summed natural yield as a multiplier. An existing divisor is
 * reused when both its cost account number and kind match; otherwise a new one is created.
 * Finally, a divisor overview reloads its list.
 */
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;

using System.Linq;
using System.Threading.Tasks;

using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Common
{
    public class ImportFromLandUseCommand : BaseLockableAsyncCommand
    {
        #region Fields

        private BetriebsdatenOverviewViewModelBase viewModel;

        #endregion Fields

        #region Constructors

        public ImportFromLandUseCommand(BetriebsdatenOverviewViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        #endregion Constructors

        #region Other Members

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && base.CanExecute(parameter);
        }

        public async override Task ExecuteAsync(object parameter)
        {
            await CacheHelper.LoadAllActiveCostUnitsAsync();
            var service = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
            // Task.Run unwraps the returned task, so the awaited result is the detail list itself.
            var bodennutzungDetailList = await Task.Run(() =>
            {
                return service.GetBodennutzungDetailListAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);
            });
            var divisorList = await service.GetDivisorenListAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);

            // Example: two details for cost unit 10 with areas 2.5 and 1.5 and yields 30 and 20
            // give an Umfang value of 4.0 and a Leistung value of 50.
            foreach (var bodennutzungDetail in bodennutzungDetailList.GroupBy(g => g.Kostenträger))
            {
                // The lookup compares only KostenkontoNr and Art. KostenkontoType is set only on
                // newly created divisors.
                var divisorArea = divisorList.Find(d => d.KostenkontoNr == bodennutzungDetail.Key && d.Art == (int)DivisorArt.Umfang);
                if (divisorArea == null)
                {
                    divisorArea = new Divisor();
                    divisorArea.Art = (int)DivisorArt.Umfang;
                    divisorArea.MandantID = SecurityUserCache.Current.CurrentMandantID;
                    divisorArea.Jahr = SecurityUserCache.Current.CurrentYear;
                    divisorArea.KostenkontoType = (int)ELNOVAN.Common.Enums.DivisorKostenkontoTypeEnum.Kostenträger;
                    divisorArea.KostenkontoNr = bodennutzungDetail.Key;
                }
                // Type and Text are overwritten on existing divisors as well, so a divisor created
                // by hand becomes a land-use divisor.
                divisorArea.Type = (int)Divisor.ModificationType.Override;
                divisorArea.Text = (int)Divisor.DatasourceEnum.BodennutzungBerechnung;
                divisorArea.Value = bodennutzungDetail.Sum(b => b.Flaeche);
                // Each divisor is saved with its own awaited call, one after another; groups saved
                // before a failure stay saved.
                await service.SaveDivisorAsync(SecurityUserCache.Current, divisorArea);

                var divisorRevenue = divisorList.Find(d => d.KostenkontoNr == bodennutzungDetail.Key && d.Art == (int)DivisorArt.Leistung);
                if (divisorRevenue == null)
                {
                    divisorRevenue = new Divisor();
                    divisorRevenue.Art = (int)DivisorArt.Leistung;
                    divisorRevenue.MandantID = SecurityUserCache.Current.CurrentMandantID;
                    divisorRevenue.Jahr = SecurityUserCache.Current.CurrentYear;
                    divisorRevenue.KostenkontoType = (int)ELNOVAN.Common.Enums.DivisorKostenkontoTypeEnum.Kostenträger;
                    divisorRevenue.KostenkontoNr = bodennutzungDetail.Key;
                }
                divisorRevenue.Type = (int)Divisor.ModificationType.Multiply;
                divisorRevenue.Text = (int)Divisor.DatasourceEnum.BodennutzungDurchHA;
                divisorRevenue.Value = bodennutzungDetail.Sum(b => b.NaturalErtrag);
                await service.SaveDivisorAsync(SecurityUserCache.Current, divisorRevenue);
            }

            // Only a divisor overview reloads its list; other overview view models are left as
            // they are.
            if (viewModel is DivisorOverviewViewModel)
            {
                (viewModel as DivisorOverviewViewModel).LoadDivisorsListAsync();
            }
        }

        #endregion Other Members
    }

}

/*
 * Represents one editable row of land-use detail data. It wraps a BodennutzungDetail and keeps its
 * own copies of area, cost unit, additional area and natural yield. Both constructors fill
 * AllCostUnits from the active cost units in AccountsCache, and Kostenträger is chosen from that
 * list. The values are copied from the detail once, at construction, and this class writes nothing
 * back to the detail. Read-only state comes from one static flag on LandUseViewModel rather than
 * from the row itself.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.LandUse;
using ELNOVAN.UI.Common.Cache;
using Telerik.ReportViewer.Common;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace ELNOVAN.UI.Betriebsdaten.Model.LandUse
{
    public class LandUseTableItem : BindableBase
    {
        #region Private Variables

        private BodennutzungDetail bodennutzungDetail;
        private decimal flaeche;
        private Kostenkonto kostenträger;
        private ObservableCollection<Kostenkonto> allCostUnits = new ObservableCollection<Kostenkonto>();
        private decimal zusatzFläche;
        private decimal naturalErtrag;
        private bool suppressSaving;

        #endregion

        #region Public members
        /// <summary>
        /// Leaves BodennutzungDetail null and all numeric values zero. Only the cost unit list is
        /// filled, and it stays empty when the cache is null.
        /// </summary>
        public LandUseTableItem()
        {
            if (AccountsCache.AllActiveCostUnits != null)
            {
                AllCostUnits.Clear();
                AccountsCache.AllActiveCostUnits.ForEach(AllCostUnits.Add);
            }
        }

        public LandUseTableItem(BodennutzungDetail bodennutzungDetail)
        {
            BodennutzungDetail = bodennutzungDetail;

            if (AccountsCache.AllActiveCostUnits != null)
            {
                AllCostUnits.Clear();
                AccountsCache.AllActiveCostUnits.ForEach(AllCostUnits.Add);
            }

            // The cost unit lookup must come after the list fill above, because it searches
            // AllCostUnits. With a null cache the list is empty and nothing can match.
            if (BodennutzungDetail != null)
            {
                // Matches on account number: a cost unit whose KostenkontoNr equals the detail's
                // Kostenträger becomes the selected entry.
                Kostenträger = AllCostUnits.Find(c => c.KostenkontoNr == BodennutzungDetail.Kostenträger);
                Flaeche = BodennutzungDetail.Flaeche;
                ZusatzFläche = BodennutzungDetail.ZusatzFläche;
                NaturalErtrag = BodennutzungDetail.NaturalErtrag;
            }
        }

        public BodennutzungDetail BodennutzungDetail
        {
            get
            {
                return bodennutzungDetail;
            }
            set
            {
                Set(() => BodennutzungDetail, ref bodennutzungDetail, value);
            }
        }

        /// <summary>
        /// The attribute only declares the 0 to 9999 range for validation; the setter itself stores
        /// any value, so 12000 is kept but reported with the ErrorNumValue9999 message.
        /// </summary>
        [Range(0,9999, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorNumValue9999")]
        public decimal Flaeche
        {
            get
            {
                return flaeche;
            }
            set
            {
                Set(() => Flaeche, ref flaeche, value);
            }
        }

        public Kostenkonto Kostenträger
        {
            get
            {
                return kostenträger;
            }
            set
            {
                Set(() => Kostenträger, ref kostenträger, value);
            }
        }

        public ObservableCollection<Kostenkonto> AllCostUnits
        {
            get
            {
                return allCostUnits;
            }
        }

        public decimal ZusatzFläche
        {
            get
            {
                return zusatzFläche;
            }
            set
            {
                Set(() => ZusatzFläche, ref zusatzFläche, value);
            }
        }

        public decimal NaturalErtrag
        {
            get
            {
                return naturalErtrag;
            }
            set
            {
                Set(() => NaturalErtrag, ref naturalErtrag, value);
            }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public bool SuppressSaving
        {
            get
            {
                return suppressSaving;
            }
            set
            {
                Set(() => SuppressSaving, ref suppressSaving, value);
            }
        }

        /// <summary>
        /// Reads a static flag, so every row reports the same read-only state at any moment.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return LandUseViewModel.FarmdataLockedStatic;
            }
        }
        #endregion

    }
}

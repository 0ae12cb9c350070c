using System.Collections.Generic;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Common.Cache
{
    /// <summary>
    /// The current client's chart of accounts, cost units, VAT codes and booking templates, filled by
    /// CacheHelper. A list set to null, or a template list emptied, is loaded again by the next
    /// CacheHelper call.
    /// </summary>
    public static class AccountsCache
    {
        public static List<Sachkonto> AllActiveNominalAccounts { get; set; }

        public static List<Kostenkonto> AllActiveCostUnits { get; set; }

        public static List<Mehrwertsteuer> AllActiveVatCodes { get; set; }

        public static List<Mehrwertsteuer> AllVatCodes { get; set; }

        public static List<BuchungVorlage> AllBookingTemplates { get; set; }

        public static List<BuchungVorlage> AllBookingTemplatesWithRegex { get; set; }

        /// <summary>
        /// Drops every list, so the next load reads them from the server again (after an import or
        /// a change of client).
        /// </summary>
        public static void ResetCache()
        {
            AllActiveNominalAccounts = null;
            AllActiveCostUnits = null;
            AllActiveVatCodes = null;
            AllVatCodes = null;
            AllBookingTemplates = null;
            AllBookingTemplatesWithRegex = null;
        }
    }
}

using System;
using System.Threading.Tasks;
using ELNOVAN.CP.Accounting;

namespace ELNOVAN.UI.Common.Cache
{
    /// <summary>
    /// Loads the lists of AccountsCache for the current client of SecurityUserCache. A list that is
    /// already loaded for that client is kept; callers set it to null (or call ResetCache) to force a
    /// reload, or empty a template list. When the current client has changed since the last load,
    /// every list is dropped first.
    /// </summary>
    public static class CacheHelper
    {
        private static Guid? loadedMandantId;

        private static Guid CurrentMandantId()
        {
            var mandantId = SecurityUserCache.Current.CurrentMandantID;
            if (loadedMandantId != mandantId)
            {
                AccountsCache.ResetCache();
                loadedMandantId = mandantId;
            }

            return mandantId;
        }

        public static async Task LoadAllActiveNominalAccountsAsync()
        {
            var mandantId = CurrentMandantId();
            if (AccountsCache.AllActiveNominalAccounts == null)
            {
                AccountsCache.AllActiveNominalAccounts = await Task.Run(() => new Accounting().GetNominalAccounts(mandantId, true));
            }
        }

        public static async Task LoadAllActiveCostUnitsAsync()
        {
            var mandantId = CurrentMandantId();
            if (AccountsCache.AllActiveCostUnits == null)
            {
                AccountsCache.AllActiveCostUnits = await Task.Run(() => new Accounting().GetCostUnits(mandantId, true));
            }
        }

        public static async Task LoadAllActiveVatCodesAsync()
        {
            var mandantId = CurrentMandantId();
            if (AccountsCache.AllActiveVatCodes == null)
            {
                AccountsCache.AllActiveVatCodes = await Task.Run(() => new Accounting().GetVatCodes(mandantId, true));
            }
        }

        /// <summary>
        /// All VAT codes of the client, the inactive ones included.
        /// </summary>
        public static async Task LoadAllVatCodesAsync()
        {
            var mandantId = CurrentMandantId();
            if (AccountsCache.AllVatCodes == null)
            {
                AccountsCache.AllVatCodes = await Task.Run(() => new Accounting().GetVatCodes(mandantId, false));
            }
        }

        public static async Task LoadAllActiveBookingTemplatesAsync()
        {
            var mandantId = CurrentMandantId();
            if (AccountsCache.AllBookingTemplates == null || AccountsCache.AllBookingTemplates.Count == 0)
            {
                AccountsCache.AllBookingTemplates = await Task.Run(() => new ELNOVAN.CP.Cashbook.Cashbook().GetBookingTemplates(mandantId));
            }
        }

        public static async Task LoadAllActiveBookingTemplatesWithRegexAsync()
        {
            var mandantId = CurrentMandantId();
            if (AccountsCache.AllBookingTemplatesWithRegex == null || AccountsCache.AllBookingTemplatesWithRegex.Count == 0)
            {
                AccountsCache.AllBookingTemplatesWithRegex = await Task.Run(() => new ELNOVAN.CP.Cashbook.Cashbook().GetBookingTemplatesWithRegex(mandantId));
            }
        }
    }
}

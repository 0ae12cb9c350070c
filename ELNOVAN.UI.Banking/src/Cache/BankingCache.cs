/*
 * Holds bank data lists in static fields that the whole process shares.
 */
using System.Collections.Generic;
using ELNOVAN.Common.Banking;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Banking.Cache
{
    public static class BankingCache
    {
        private static List<Bankenstamm> bankenstammList;
        private static List<Waehrung> waehrungList;

        /// <summary>
        /// The list is loaded on first read for the current security user and then kept;
        /// ResetBankenstammList does not clear it.
        /// </summary>
        public static List<Waehrung> WaehrungList => waehrungList ??= new CP.Banking.Banking().GetAllWaehrung(SecurityUserCache.Current);

        public static void ResetBankenstammList()
        {
            bankenstammList = null;
        }
    }
}

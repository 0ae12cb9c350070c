/*
 * Picks a default document number for an account from number ranges loaded once, in German or
 * French depending on the client language setting. LoadAsync fills both static fields and must run
 * before GetDocumentNumber, which reads both.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
    public static class DocumentNumberCache
    {
        private static FarmdataDocumentNumber farmdataDocumentNumber;
        private static string currentMandantLanguage;

        /// <summary>
        /// Each call replaces both fields, so a later load overrides earlier data.
        /// </summary>
        public static async Task LoadAsync(List<MandantSetting> settings)
        {
            var management = new Management();

            farmdataDocumentNumber = await management.GetFarmdataDocumentNumberAsync(SecurityUserCache.Current);
            currentMandantLanguage = settings.GetStringValue(MandantSettingStrings.Sprache);

        }

        public static string GetDocumentNumber(string accountNumber)
        {
            // Only the first four characters count, so "42001" gives 4200; shorter or non-numeric
            // input falls through to the overall defaults below.
            if (accountNumber.Length >= 4 && short.TryParse(accountNumber.Substring(0, 4), out var currentAccountNumber))
            {
                // Both bounds are inclusive, and the first matching range wins.
                var currentRange = farmdataDocumentNumber.FarmdataDocumentNumberRanges.FirstOrDefault(f => f.FromAccount <= currentAccountNumber && f.ToAccount >= currentAccountNumber);
                if (currentRange != null)
                {
                    // Any language value without "de" selects French.
                    if (!currentMandantLanguage.Contains("de"))
                    {
                        return currentRange.DefaultFrench;
                    }
                    else
                    {
                        return currentRange.DefaultGerman;
                    }
                }
            }


            // Reached when no range applies.
            if (!currentMandantLanguage.Contains("de"))
            {
                return farmdataDocumentNumber?.DefaultFrench;
            }
            else
            {
                return farmdataDocumentNumber?.DefaultGerman;
            }

        }
    }
}

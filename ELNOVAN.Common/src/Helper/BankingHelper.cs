/*
 * Answers membership questions on IBAN country codes from fixed sets: whether a code is an IBAN
 * country at all, whether it is CH or LI, and which bank-code position group it falls in. Every
 * public method forwards to Contains with its own set, so all share the same null and case rules.
 * The bank-code sets do not overlap, so a code is in at most one of them. Many IBAN countries,
 * such as GB or NL, are in none, and every IsBankleitzahl method returns false for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELNOVAN.Common.Helper
{
    /// <summary>
    /// Country codes of the IBAN countries, and where the bank code stands in their IBAN: the
    /// digits of IsBankleitzahlXY give its start in the IBAN (X, after the 4 characters of
    /// country code and check digits) and its length (Y). The bool tells whether the case of the
    /// country code is ignored.
    /// </summary>
    public static class BankingHelper
    {
        /// <summary>
        /// Holds upper-case codes only; the default comparer of HashSet is case-sensitive, which is
        /// why Contains upper-cases the input when told to ignore case.
        /// </summary>
        private static readonly HashSet<string> Laendercodes = new HashSet<string>
        {
            "AD", "AE", "AL", "AT", "AZ", "BA", "BE", "BG", "BH", "BR", "BY", "CH", "CR", "CY", "CZ", "DE", "DK",
            "DO", "EE", "EG", "ES", "FI", "FO", "FR", "GB", "GE", "GI", "GL", "GR", "GT", "HR", "HU", "IE", "IL",
            "IQ", "IS", "IT", "JO", "KW", "KZ", "LB", "LC", "LI", "LT", "LU", "LV", "MC", "MD", "ME", "MK", "MR",
            "MT", "MU", "NL", "NO", "PK", "PL", "PS", "PT", "QA", "RO", "RS", "SA", "SC", "SE", "SI", "SK", "SM",
            "ST", "SV", "TL", "TN", "TR", "UA", "VA", "VG", "XK"
        };

        /// <summary>
        /// CH and LI are also in Bankleitzahl45, so IsLaendercodeSchweiz and IsBankleitzahl45 both
        /// hold for them.
        /// </summary>
        private static readonly HashSet<string> Schweiz = new HashSet<string> { "CH", "LI" };

        private static readonly HashSet<string> Bankleitzahl42 = new HashSet<string> { "EE", "SA" };

        private static readonly HashSet<string> Bankleitzahl43 = new HashSet<string>
        {
            "AE", "BA", "BE", "CY", "FI", "GR", "HU", "IL", "LU", "ME", "MK", "RS", "SE", "VA"
        };

        private static readonly HashSet<string> Bankleitzahl44 = new HashSet<string>
        {
            "AD", "CZ", "DK", "ES", "FO", "GL", "IS", "NO", "PT", "SK", "XK"
        };

        private static readonly HashSet<string> Bankleitzahl45 = new HashSet<string>
        {
            "AT", "CH", "FR", "LI", "LT", "MC", "SI", "TR"
        };

        private static readonly HashSet<string> Bankleitzahl46 = new HashSet<string> { "UA" };

        private static readonly HashSet<string> Bankleitzahl47 = new HashSet<string> { "HR" };

        private static readonly HashSet<string> Bankleitzahl48 = new HashSet<string> { "DE", "PL" };

        private static readonly HashSet<string> Bankleitzahl55 = new HashSet<string> { "IT", "SM" };

        /// <summary>
        /// Checks only that the two letters are in the list; no IBAN or check digit is examined
        /// here.
        /// </summary>
        public static bool IsLaendercode(string laendercode, bool ignoreCase)
        {
            return Contains(Laendercodes, laendercode, ignoreCase);
        }

        public static bool IsLaendercodeSchweiz(string laendercode, bool ignoreCase)
        {
            return Contains(Schweiz, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl42(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl42, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl43(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl43, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl44(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl44, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl45(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl45, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl46(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl46, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl47(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl47, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl48(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl48, laendercode, ignoreCase);
        }

        public static bool IsBankleitzahl55(string laendercode, bool ignoreCase)
        {
            return Contains(Bankleitzahl55, laendercode, ignoreCase);
        }

        /// <summary>
        /// Null gives false instead of an exception, and an empty string is in no set. With
        /// ignoreCase the code is upper-cased with invariant rules, so "li" finds LI; without it
        /// "li" gives false, since every set stores upper case.
        /// </summary>
        private static bool Contains(HashSet<string> codes, string laendercode, bool ignoreCase)
        {
            if (laendercode == null)
            {
                return false;
            }

            return codes.Contains(ignoreCase ? laendercode.ToUpperInvariant() : laendercode);
        }
    }
}

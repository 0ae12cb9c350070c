/*
 * Stub services that answer with fixed values or values taken straight from their arguments, so a
 * test can tell which arguments reached the host. Each class names its interface again, so calls
 * made through the interface bind to the `new` methods. Calls made through a base-class reference
 * still reach the base implementation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;

namespace ELNOVAN.CP.Tests
{
    // The host side of the tests: App.config maps each service interface to one of these. Each re-implements its
    // interface over the facade and answers only the operations the tests call.

    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        /// <summary>
        /// Returns 7 for active-only and 9 otherwise, so a caller that leaves out the flag can be
        /// seen to get its default of true.
        /// </summary>
        public new long CountNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            return loadOnlyActiveAccounts ? 7 : 9;
        }
    }

    public class FakeBanking : CP.Banking.Banking, IBanking
    {
        public new Bankenstamm GetBankenstamm(SecurityUser securityUser, int clearingNumber, int filialId)
        {
            // Echoes the clearing and branch numbers into the result, so a test can check both
            // arrived in the right order.
            return new Bankenstamm { ClearingNummer = clearingNumber, FilialeID = filialId };
        }
    }

    public class FakeBetriebsdaten : CP.Betriebsdaten.Betriebsdaten, IBetriebsdaten
    {
        public new Task<bool> IsInventarOpenAsync(SecurityUser securityUser)
        {
            return Task.FromResult(true);
        }
    }

    public class FakeCashbook : CP.Cashbook.Cashbook, ICashbook
    {
        public new BuchungVorlage SaveBookingTemplate(BuchungVorlage bookingTemplate, SecurityUser securityUser)
        {
            return bookingTemplate;
        }
    }

    public class FakeTaltanor : CP.Taltanor.Taltanor, ITaltanor
    {
        public new string GetUmkontierungsschemaEntries(SecurityUser securityUser, bool restoreDefaults = false)
        {
            // Two distinct strings show which value of restoreDefaults was passed.
            return restoreDefaults ? "defaults" : "saved";
        }
    }

    public class FakeManagement : CP.Management.Management, IManagement
    {
        public new List<MandantSetting> GetMandantSettings(SecurityUser securityUser, int? year)
        {
            // A null year gives "all"; for example, 2024 gives "2024".
            return new List<MandantSetting> { new MandantSetting { Key = "year", Value = year?.ToString() ?? "all" } };
        }

        public new Task<string> ImportWinBizDatabaseAsync(string xml, SecurityUser securityUser, int importOrders)
        {
            // An order of 42 yields an empty string and any other value yields its text, for
            // example 7 gives "order 7".
            return Task.FromResult(importOrders == 42 ? string.Empty : "order " + importOrders);
        }

        public new Task<string> ImportMandantFromCashAsync(string xml, SecurityUser securityUser)
        {
            // Always throws, so tests can exercise how a failing host call is reported.
            throw new InvalidOperationException("server down");
        }
    }
}

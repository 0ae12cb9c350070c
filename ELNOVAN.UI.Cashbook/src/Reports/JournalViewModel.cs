/*
 * Builds the data sets for cashbook reports: journal rows with running balances per account,
 * booking templates, and the account, cost unit and VAT code lists that the report filters use,
 * plus month names and activated/deactivated choices. Every query is scoped to the current Mandant
 * and accounting period taken from SecurityUserCache.Current. The journal methods load entries
 * from the cashbook service, copy bookings against financial accounts so they also appear under
 * those accounts, sort them and add a carry-forward row per account. Account, cost unit and VAT
 * code numbers are resolved through three private helpers that try AccountsCache first and fall
 * back to a list loaded once per report run. A number that neither source knows is turned into a
 * placeholder labelled as unknown, so the report still shows it.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Reporting;


namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// Number and name of a month.
    /// </summary>
    public class MonthData
    {
        /// <summary>
        /// Month number from 1 to 12, as filled in by GetMonthData.
        /// </summary>
        public int Monat { get; set; }

        /// <summary>
        /// Month name in the language of the current culture.
        /// </summary>
        public string Monatname { get; set; }
    }

    /// <summary>
    /// Holds no state; each public method builds its own service objects and reads the current
    /// user, Mandant and period from SecurityUserCache at call time.
    /// </summary>
    public class ReportManager
    {
        #region Public Methods

        /// <summary>
        /// Returns journal rows for the current period, grouped by account. Within each account the
        /// first row is a carry-forward with the opening balance and ID 0, followed by the bookings
        /// in date and document number order, each carrying the running balance after it.
        /// </summary>
        public IEnumerable<JournalData> GetJournalData()
        {
            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
            ELNOVAN.CP.Cashbook.Cashbook cb = new CP.Cashbook.Cashbook();

            // Loads all bookings of the current Mandant between the begin and end of the current
            // accounting period.
            List<ELNOVAN.Common.Buchung> entries = cb.GetAccountEntries(UI.Common.Cache.SecurityUserCache.Current, UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd);
            List<ELNOVAN.Common.Sachkonto> financialAccounts = cb.GetFinancialAccounts(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin);

            // Keeps only the bookings whose counter account is a financial account; these are the
            // ones that get a mirrored copy below.
            List<ELNOVAN.Common.Buchung> filteredEntries = entries.Where(a => financialAccounts.Any(fa => fa.SachkontoNr == a.Gegenkonto)).ToList();

            foreach (ELNOVAN.Common.Buchung entry in filteredEntries)
            {
                // Clones so the original booking stays unchanged, then swaps account with counter
                // account and debit with credit, so the copy shows the same booking from the
                // financial account's side. Example: Konto 4000, Gegenkonto 1000, Soll null, Haben
                // 50 becomes Konto 1000, Gegenkonto 4000, Soll 50, Haben null.
                ELNOVAN.Common.Buchung cbClone = (ELNOVAN.Common.Buchung)entry.Clone();

                string kontoTemp = cbClone.Konto;
                decimal? sollTemp = cbClone.Soll;

                cbClone.Konto = cbClone.Gegenkonto;
                cbClone.Gegenkonto = kontoTemp;
                cbClone.Soll = cbClone.Haben;
                cbClone.Haben = sollTemp;

                // Adding to entries inside this loop works because the loop walks filteredEntries,
                // a separate list materialized by ToList, so the new copies are never visited
                // again.
                entries.Add(cbClone);
            }

            List<JournalData> entryDatas = new List<JournalData>();

            // Sorting by account first keeps all rows of one account together, which the
            // carry-forward logic below relies on: the first time an account is seen is the row
            // directly after the previous account's last row.
            List<ELNOVAN.Common.Buchung> orderedEntries = entries.OrderBy(s => s.Konto).ThenBy(s => s.Buchungsdatum).ThenBy(s => s.Belegnummer).ToList<ELNOVAN.Common.Buchung>();

            // Left null on purpose; the lookup helpers load each list on first need and hand it
            // back through ref, so each list is fetched at most once per run.
            List<ELNOVAN.Common.Sachkonto> nominalAccounts = null;
            List<ELNOVAN.Common.Kostenkonto> costUnits = null;
            List<ELNOVAN.Common.Mehrwertsteuer> vatCodes = null;

            // Booking rows are numbered 1, 2, 3 and so on across all accounts; carry-forward rows
            // always get 0.
            int ID = 0;
            Dictionary<string, decimal> balances = new Dictionary<string, decimal>();

            foreach (ELNOVAN.Common.Buchung entry in orderedEntries)
            {
                ELNOVAN.Common.Sachkonto nominalAccountKonto = GetNominalAccount(ref nominalAccounts, entry.Konto);
                ELNOVAN.Common.Sachkonto nominalAccountGegenKonto = GetNominalAccount(ref nominalAccounts, entry.Gegenkonto);
                ELNOVAN.Common.Kostenkonto costUnit = GetCostUnit(ref costUnits, entry.Kostenträger);
                ELNOVAN.Common.Mehrwertsteuer vatCode = GetVatCode(ref vatCodes, entry.SteuerCode);

                decimal balance;

                // First row of an account: fetches its opening balance with the period end date
                // minus one year, blocking until the async call returns, and emits a carry-forward
                // row dated at the period begin with only account, text and balance set.
                if (!balances.TryGetValue(entry.Konto, out balance))
                {
                    balance = cb.GetTotalBalanceAsync(UI.Common.Cache.SecurityUserCache.Current, UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd.AddYears(-1), entry.Konto).GetAwaiter().GetResult();
                    balances.Add(entry.Konto, balance);

                    ELNOVAN.Common.Buchung buchung = new ELNOVAN.Common.Buchung()
                    {
                        Buchungsdatum = UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin,
                        Konto = entry.Konto,
                        Buchungstext = CashbookLocalization.Saldovortrag,
                    };
                    entryDatas.Add(new JournalData { Buchung = buchung, KontoDescription = nominalAccountKonto != null ? nominalAccountKonto.Description : string.Empty, Saldo = balance, ID = 0 });
                }

                // Debit adds and credit subtracts, with a missing amount counted as 0. Example:
                // opening balance 100, a row with Soll 30 gives 130, then a row with Haben 50
                // gives 80.
                balance += (entry.Soll.HasValue ? entry.Soll.Value : 0);
                balance -= (entry.Haben.HasValue ? entry.Haben.Value : 0);

                // Stores the new balance so the next row of the same account continues from it.
                balances[entry.Konto] = balance;

                ID++;

                // VAT text is description, rate with two decimals in parentheses, then the
                // gross/net value, e.g. rate 19 prints as 19.00 with the culture's decimal
                // separator; empty when no VAT code is set.
                entryDatas.Add(new JournalData
                {
                    Buchung = entry,
                    KontoDescription = nominalAccountKonto != null ? nominalAccountKonto.Description : string.Empty,
                    GegenkontoDescription = nominalAccountGegenKonto != null ? nominalAccountGegenKonto.Description : string.Empty,
                    GegenkontoIsKontoFinanz = nominalAccountGegenKonto != null ? nominalAccountGegenKonto.IsKontoFinanz : false,
                    CostUnitDescription = costUnit != null ? costUnit.Description : string.Empty,
                    VatCodeDescription = vatCode != null ? string.Format("{0}  ({1:N2}%)  {2}", vatCode.Description, vatCode.Satz, vatCode.BruttoNetto) : string.Empty,
                    Saldo = balance,
                    ID = ID
                });
            }

            return entryDatas;
        }

        /// <summary>
        /// Runs the same steps as GetJournalData; the only difference is the prefix filter on the
        /// financial accounts below, which decides which bookings get a mirrored copy.
        /// </summary>
        public IEnumerable<JournalData> GetJournalDataForVatReport()
        {
            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
            ELNOVAN.CP.Cashbook.Cashbook cb = new CP.Cashbook.Cashbook();

            List<ELNOVAN.Common.Buchung> entries = cb.GetAccountEntries(UI.Common.Cache.SecurityUserCache.Current, UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd);
            List<ELNOVAN.Common.Sachkonto> financialAccounts = cb.GetFinancialAccounts(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin);

            // Drops financial accounts whose number starts with 107, 108 or 109 from this list
            // only, so bookings against them are not mirrored; bookings whose own account is one
            // of them still appear.
            financialAccounts.RemoveAll(f => f.SachkontoNr.StartsWith("107") || f.SachkontoNr.StartsWith("108") || f.SachkontoNr.StartsWith("109"));

            List<ELNOVAN.Common.Buchung> filteredEntries = entries.Where(a => financialAccounts.Any(fa => fa.SachkontoNr == a.Gegenkonto)).ToList();

            foreach (ELNOVAN.Common.Buchung entry in filteredEntries)
            {
                ELNOVAN.Common.Buchung cbClone = (ELNOVAN.Common.Buchung)entry.Clone();

                string kontoTemp = cbClone.Konto;
                decimal? sollTemp = cbClone.Soll;

                cbClone.Konto = cbClone.Gegenkonto;
                cbClone.Gegenkonto = kontoTemp;
                cbClone.Soll = cbClone.Haben;
                cbClone.Haben = sollTemp;

                entries.Add(cbClone);
            }

            List<JournalData> entryDatas = new List<JournalData>();

            List<ELNOVAN.Common.Buchung> orderedEntries = entries.OrderBy(s => s.Konto).ThenBy(s => s.Buchungsdatum).ThenBy(s => s.Belegnummer).ToList<ELNOVAN.Common.Buchung>();

            List<ELNOVAN.Common.Sachkonto> nominalAccounts = null;
            List<ELNOVAN.Common.Kostenkonto> costUnits = null;
            List<ELNOVAN.Common.Mehrwertsteuer> vatCodes = null;

            int ID = 0;
            Dictionary<string, decimal> balances = new Dictionary<string, decimal>();

            foreach (ELNOVAN.Common.Buchung entry in orderedEntries)
            {
                ELNOVAN.Common.Sachkonto nominalAccountKonto = GetNominalAccount(ref nominalAccounts, entry.Konto);
                ELNOVAN.Common.Sachkonto nominalAccountGegenKonto = GetNominalAccount(ref nominalAccounts, entry.Gegenkonto);
                ELNOVAN.Common.Kostenkonto costUnit = GetCostUnit(ref costUnits, entry.Kostenträger);
                ELNOVAN.Common.Mehrwertsteuer vatCode = GetVatCode(ref vatCodes, entry.SteuerCode);

                decimal balance;

                if (!balances.TryGetValue(entry.Konto, out balance))
                {
                    balance = cb.GetTotalBalanceAsync(UI.Common.Cache.SecurityUserCache.Current, UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd.AddYears(-1), entry.Konto).GetAwaiter().GetResult();
                    balances.Add(entry.Konto, balance);

                    ELNOVAN.Common.Buchung buchung = new ELNOVAN.Common.Buchung()
                    {
                        Buchungsdatum = UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin,
                        Konto = entry.Konto,
                        Buchungstext = CashbookLocalization.Saldovortrag,
                    };
                    entryDatas.Add(new JournalData { Buchung = buchung, KontoDescription = nominalAccountKonto != null ? nominalAccountKonto.Description : string.Empty, Saldo = balance, ID = 0 });
                }

                balance += (entry.Soll.HasValue ? entry.Soll.Value : 0);
                balance -= (entry.Haben.HasValue ? entry.Haben.Value : 0);

                balances[entry.Konto] = balance;

                ID++;

                entryDatas.Add(new JournalData
                {
                    Buchung = entry,
                    KontoDescription = nominalAccountKonto != null ? nominalAccountKonto.Description : string.Empty,
                    GegenkontoDescription = nominalAccountGegenKonto != null ? nominalAccountGegenKonto.Description : string.Empty,
                    GegenkontoIsKontoFinanz = nominalAccountGegenKonto != null ? nominalAccountGegenKonto.IsKontoFinanz : false,
                    CostUnitDescription = costUnit != null ? costUnit.Description : string.Empty,
                    VatCodeDescription = vatCode != null ? string.Format("{0}  ({1:N2}%)  {2}", vatCode.Description, vatCode.Satz, vatCode.BruttoNetto) : string.Empty,
                    Saldo = balance,
                    ID = ID
                });
            }

            return entryDatas;
        }

        /// <summary>
        /// Resolves an account number to an account: null for a null or empty number, otherwise a
        /// match from AccountsCache, then from the full nominal account list, and failing both a
        /// new placeholder.
        /// </summary>
        private static ELNOVAN.Common.Sachkonto GetNominalAccount(ref List<ELNOVAN.Common.Sachkonto> nominalAccounts, string kontoNr)
        {
            if (string.IsNullOrEmpty(kontoNr))
            {
                return null;
            }

            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();

            // The null-conditional skips the cache when it has not been filled, going straight to
            // the fallback list.
            ELNOVAN.Common.Sachkonto sachkonto = AccountsCache.AllActiveNominalAccounts?.Find(s => s.KontoNr == kontoNr);

            if (sachkonto == null)
            {
                // The list is loaded only on the first cache miss and kept through ref by the
                // caller, so many misses in one run cost a single service call.
                if (nominalAccounts == null)
                {
                    nominalAccounts = accounting.GetNominalAccounts(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, false);
                }

                sachkonto = nominalAccounts.Find(n => n.KontoNr == kontoNr);
            }

            // The placeholder is not added to any list, so each miss for the same number builds a
            // new object with a new Guid; it keeps the number visible in the report with the
            // unknown-account text.
            if (sachkonto == null)
            {
                return new ELNOVAN.Common.Sachkonto()
                {
                    MandantID = UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                    SachkontoID = Guid.NewGuid(),
                    Aktiv = true,
                    SachkontoNr = kontoNr,
                    Description = CashbookLocalization.NominalAccountUnknown,
                };
            }

            return sachkonto;
        }

        /// <summary>
        /// Same lookup order as GetNominalAccount, keyed by cost unit number; a placeholder also
        /// uses the unknown-account text.
        /// </summary>
        private static ELNOVAN.Common.Kostenkonto GetCostUnit(ref List<ELNOVAN.Common.Kostenkonto> costUnits, string costUnitNr)
        {
            if (string.IsNullOrEmpty(costUnitNr))
            {
                return null;
            }

            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();

            ELNOVAN.Common.Kostenkonto costUnit = AccountsCache.AllActiveCostUnits?.Find(s => s.KostenkontoNr == costUnitNr);

            if (costUnit == null)
            {
                if (costUnits == null)
                {
                    costUnits = accounting.GetCostUnits(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, false);
                }

                costUnit = costUnits.Find(n => n.KostenkontoNr == costUnitNr);
            }

            if (costUnit == null)
            {
                return new ELNOVAN.Common.Kostenkonto()
                {
                    MandantID = UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                    KostenkontoID = Guid.NewGuid(),
                    Aktiv = true,
                    KostenkontoNr = costUnitNr,
                    Description = CashbookLocalization.NominalAccountUnknown,
                };
            }

            return costUnit;
        }

        /// <summary>
        /// Same lookup order as GetNominalAccount, keyed by VAT code; an unmatched code yields a
        /// placeholder with the unknown-account text.
        /// </summary>
        private static ELNOVAN.Common.Mehrwertsteuer GetVatCode(ref List<ELNOVAN.Common.Mehrwertsteuer> vatCodes, string vatCodeNr)
        {
            if (string.IsNullOrEmpty(vatCodeNr))
            {
                return null;
            }

            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();

            ELNOVAN.Common.Mehrwertsteuer vatCode = AccountsCache.AllActiveVatCodes?.Find(s => s.Code == vatCodeNr);

            if (vatCode == null)
            {
                if (vatCodes == null)
                {
                    vatCodes = accounting.GetVatCodes(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, false);
                }

                vatCode = vatCodes.Find(n => n.Code == vatCodeNr);
            }

            if (vatCode == null)
            {
                return new ELNOVAN.Common.Mehrwertsteuer()
                {
                    MandantID = UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                    MehrwertsteuerID = Guid.NewGuid(),
                    Aktiv = true,
                    Code = vatCodeNr,
                    Description = CashbookLocalization.NominalAccountUnknown,
                };
            }

            return vatCode;
        }

        /// <summary>
        /// Returns the Mandant's booking templates sorted by booking text, each wrapped in a
        /// Buchung so the report can reuse the JournalData shape; account, date and balance are
        /// left unset and only the counter account is resolved to a description.
        /// </summary>
        public IEnumerable<JournalData> GetBookingTemplates()
        {
            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
            ELNOVAN.CP.Cashbook.Cashbook cb = new ELNOVAN.CP.Cashbook.Cashbook();
            List<ELNOVAN.Common.BuchungVorlage> buchungVorlage = cb.GetBookingTemplates(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID);

            List<ELNOVAN.Common.Sachkonto> financialAccounts = cb.GetFinancialAccounts(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin);

            List<ELNOVAN.Common.Sachkonto> nominalAccounts = null;
            List<ELNOVAN.Common.Kostenkonto> costUnits = null;
            List<ELNOVAN.Common.Mehrwertsteuer> vatCodes = null;

            List<JournalData> entryDatas = new List<JournalData>();

            List<ELNOVAN.Common.BuchungVorlage> orderedBookingTemplates = buchungVorlage.OrderBy(s => s.Buchungstext).ToList<ELNOVAN.Common.BuchungVorlage>();

            int ID = 0;

            foreach (ELNOVAN.Common.BuchungVorlage item in orderedBookingTemplates)
            {
                ELNOVAN.Common.Sachkonto nominalAccount = GetNominalAccount(ref nominalAccounts, item.Gegenkonto);
                ELNOVAN.Common.Kostenkonto costUnit = GetCostUnit(ref costUnits, item.Kostenträger);
                ELNOVAN.Common.Mehrwertsteuer vatCode = GetVatCode(ref vatCodes, item.SteuerCode);

                // Copies the template's text, counter account, amounts, VAT and cost unit fields
                // into a new booking object; the template itself is not changed.
                ELNOVAN.Common.Buchung buchung = new ELNOVAN.Common.Buchung()
                {
                    Buchungstext = item.Buchungstext,
                    Gegenkonto = item.Gegenkonto,
                    Soll = item.Soll,
                    Haben = item.Haben,
                    SteuerCode = item.SteuerCode,
                    SteuerBetrag = item.SteuerBetrag,
                    Kostenträger = item.Kostenträger
                };

                entryDatas.Add(new JournalData
                {
                    Buchung = buchung,
                    GegenkontoDescription = nominalAccount != null ? nominalAccount.Description : string.Empty,
                    CostUnitDescription = costUnit != null ? costUnit.Description : string.Empty,
                    VatCodeDescription = vatCode != null ? string.Format("{0}  ({1:N2}%)  {2}", vatCode.Description, vatCode.Satz, vatCode.BruttoNetto) : string.Empty,
                    ID = ID
                });
            }

            return entryDatas;
        }

        /// <summary>
        /// Delegates to the overload with false.
        /// </summary>
        public IEnumerable<ELNOVAN.Common.Sachkonto> GetFinancialAccounts()
        {
            return GetFinancialAccounts(false);
        }

        /// <summary>
        /// Gets the financial accounts, including unknown accounts found in the account entries.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ELNOVAN.Common.Sachkonto> GetFinancialAccounts(bool withUnknown)
        {
            // Returns the financial accounts valid at the period begin, with one placeholder
            // appended for each account number that the cashbook service reports as unknown in the
            // period's bookings.
            ELNOVAN.CP.Cashbook.Cashbook cb = new ELNOVAN.CP.Cashbook.Cashbook();

            var financialAccounts = cb.GetFinancialAccounts(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin);

            var unknown = cb.HasUnknownAccountInAccountEntries(UI.Common.Cache.SecurityUserCache.Current,
                UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin,
                UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd);

            // Placeholders are appended only when both lists came back; if the account list is
            // null, null is returned.
            if (financialAccounts != null && unknown != null)
            {
                foreach (var u in unknown)
                {
                    financialAccounts.Add(
                        new ELNOVAN.Common.Sachkonto()
                        {
                            MandantID = UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                            SachkontoID = Guid.NewGuid(),
                            Aktiv = true,
                            SachkontoNr = u,
                            Description = CashbookLocalization.NominalAccountUnknown,
                        });
                }
            }

            return financialAccounts;
        }

        /// <summary>
        /// Delegates to the overload with false.
        /// </summary>
        public IEnumerable<ELNOVAN.Common.Sachkonto> GetNonFinancialAccounts()
        {
            return GetNonFinancialAccounts(false);
        }

        /// <summary>
        /// Gets the used non-financial accounts, including unknown accounts found in the account entries.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ELNOVAN.Common.Sachkonto> GetNonFinancialAccounts(bool withUnknown)
        {
            // Returns the non-financial accounts used in the current period, with one placeholder
            // appended per account number the service reports as unknown.
            ELNOVAN.CP.Cashbook.Cashbook cb = new ELNOVAN.CP.Cashbook.Cashbook();

            var nonFinancialAccounts = cb.GetUsedNonFinancialAccounts(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd);

            // The unknown numbers are only queried when the account list exists; a null list is
            // returned as is.
            if (nonFinancialAccounts != null)
            {
                var unknown = cb.HasUnknownAccountInAccountEntries(UI.Common.Cache.SecurityUserCache.Current, UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin, UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd);

                if (unknown != null)
                {
                    foreach (var u in unknown)
                    {
                        nonFinancialAccounts.Add(
                            new ELNOVAN.Common.Sachkonto()
                            {
                                MandantID = UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                                SachkontoID = Guid.NewGuid(),
                                Aktiv = true,
                                SachkontoNr = u,
                                Description = CashbookLocalization.NominalAccountUnknown,
                            });
                    }
                }
            }
            return nonFinancialAccounts;
        }

        /// <summary>
        /// Returns the Mandant's nominal accounts straight from the accounting service, without the
        /// cache and without placeholders.
        /// </summary>
        public IEnumerable<ELNOVAN.Common.Sachkonto> GetAllNominalAccounts()
        {
            ELNOVAN.CP.Accounting.Accounting cb = new ELNOVAN.CP.Accounting.Accounting();

            return cb.GetNominalAccounts(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, false);
        }

        public IEnumerable<ELNOVAN.Common.Kostenkonto> GetAllCostUnits()
        {
            return GetAllCostUnits(false);
        }

        /// <summary>
        /// Gets all cost units, including unknown cost units found in the account entries.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ELNOVAN.Common.Kostenkonto> GetAllCostUnits(bool withUnknown)
        {
            // Returns the Mandant's cost units with one placeholder appended per cost unit number
            // the service reports as unknown in the period's bookings; if either list is null
            // nothing is appended.
            ELNOVAN.CP.Accounting.Accounting acc = new ELNOVAN.CP.Accounting.Accounting();

            var costUnit = acc.GetCostUnits(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, false);

            var cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
            var unknown = cashbook.HasUnknownCostUnitInAccountEntries(UI.Common.Cache.SecurityUserCache.Current,
                UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin,
                UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd);

            if (costUnit != null && unknown != null)
            {
                foreach (var u in unknown)
                {
                    costUnit.Add(
                        new ELNOVAN.Common.Kostenkonto()
                        {
                            MandantID = UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                            KostenkontoID = Guid.NewGuid(),
                            Aktiv = true,
                            KostenkontoNr = u,
                            Description = CashbookLocalization.NominalAccountUnknown
                        });
                }

            }

            return costUnit;
        }

        public IEnumerable<ELNOVAN.Common.Mehrwertsteuer> GetAllVatCodes()
        {
            return GetAllVatCodes(false);
        }

        /// <summary>
        /// Gets all VAT codes, including unknown VAT codes found in the account entries.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ELNOVAN.Common.Mehrwertsteuer> GetAllVatCodes(bool withUnknown)
        {
            // Returns the Mandant's VAT codes with one placeholder appended per VAT code the
            // service reports as unknown in the period's bookings; if either list is null nothing
            // is appended.
            ELNOVAN.CP.Accounting.Accounting acc = new ELNOVAN.CP.Accounting.Accounting();

            var vatCodes = acc.GetVatCodes(UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID, false);

            var cashBook = new ELNOVAN.CP.Cashbook.Cashbook();
            var unknown = cashBook.HasUnknownVatCodeInAccountEntries(UI.Common.Cache.SecurityUserCache.Current,
                UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateBegin,
                UI.Common.Cache.SecurityUserCache.Current.CurrentAccountingDateEnd);

            if (vatCodes != null && unknown != null)
            {
                foreach (var u in unknown)
                {
                    vatCodes.Add(
                        new ELNOVAN.Common.Mehrwertsteuer()
                        {
                            MandantID = UI.Common.Cache.SecurityUserCache.Current.CurrentMandantID,
                            MehrwertsteuerID = Guid.NewGuid(),
                            Aktiv = true,
                            Code = u,
                            Description = CashbookLocalization.NominalAccountUnknown,
                        });
                }
            }

            return vatCodes;
        }

        public IEnumerable<MonthData> GetMonthData()
        {
            // Takes the neutral culture of the current culture's two-letter language, so month
            // names follow the language regardless of region.
            var dateFormat = System.Globalization.DateTimeFormatInfo.GetInstance(System.Globalization.CultureInfo.GetCultureInfo(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToString()));

            var result = new List<MonthData>();
            // Builds exactly twelve entries, months 1 through 12, matching the 1-based index
            // GetMonthName expects.
            for (int i = 1; i <= 12; i++)
            {
                result.Add(new MonthData { Monat = i, Monatname = dateFormat.GetMonthName(i) });
            }
            return result;
        }

        /// <summary>
        /// Returns two choices for an active-state filter: true shown as activated and false as
        /// deactivated, in that order.
        /// </summary>
        public IEnumerable<TrueFalseData> GetTrueFalseData()
        {
            var result = new List<TrueFalseData>
            {
                new TrueFalseData { Aktiv = true, TrueFalse = CashbookLocalization.Activated },
                new TrueFalseData { Aktiv = false, TrueFalse = CashbookLocalization.Deactivated }
            };
            return result;
        }

        #endregion Public Methods
    }
}

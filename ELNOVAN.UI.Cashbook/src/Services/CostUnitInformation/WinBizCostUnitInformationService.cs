using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.WinBiz;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Helper;

namespace ELNOVAN.UI.Cashbook.Services.CostUnitInformation
{
    /// <summary>
    /// Reads the cost-unit information from the client's WinBiz database (the mandant setting
    /// WinBiz9ImportPath, for the current year) through WinBizToDataPoolHelper. The bookings are
    /// the WinBiz journal entries with a cost-unit split: Gegenkonto is the account on the side of
    /// the split, Konto the other one, Soll and Haben the cost-unit amounts.
    /// </summary>
    public class WinBizCostUnitInformationService : ICostUnitInformationService
    {
        private string databasePath;
        private WinBizDataPoolEntity winBizData;

        /// <summary>
        /// True when the client has a WinBiz path and the tables of the current year are there; the
        /// data is read once then.
        /// </summary>
        public async Task<bool> CanReadFromAccountingSoftwareAsync()
        {
            var management = new ELNOVAN.CP.Management.Management();
            var setting = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.WinBiz9ImportPath);
            if (string.IsNullOrEmpty(setting?.Value))
            {
                return false;
            }

            // A path that ends in the year folder is taken from its parent, as the helper adds the year.
            this.databasePath = setting.Value;
            if (int.TryParse(new DirectoryInfo(this.databasePath).Name, out int year) && year > 2000 && year < DateTime.Now.Year + 3)
            {
                this.databasePath = Directory.GetParent(this.databasePath).FullName;
            }

            var check = await WinBizToDataPoolHelper.CanSendWinBizToDataPoolAsync(this.databasePath, SecurityUserCache.Current.CurrentYear);
            if (check?.Successful != true)
            {
                return false;
            }

            this.winBizData = await WinBizToDataPoolHelper.GetWinBizDataAsync(this.databasePath, SecurityUserCache.Current.CurrentYear);
            return this.winBizData != null;
        }

        public Task<List<Kostenkonto>> GetCostUnitsAsync()
        {
            return Task.FromResult((this.winBizData.CostUnits ?? new List<WinBizCostUnit>())
                .OrderBy(c => c.AccountNumber)
                .Select(c => new Kostenkonto { KostenkontoNr = c.AccountNumber, Description = c.Description })
                .ToList());
        }

        public Task<List<Sachkonto>> GetNominalAccountsAsync()
        {
            return Task.FromResult((this.winBizData.NominalAccounts ?? new List<WinBizNominalAccount>())
                .Select(n => new Sachkonto { SachkontoNr = n.AccountNumber, Description = n.Description })
                .ToList());
        }

        public Task<List<WinBizBuchung>> GetAccountingDataAsync()
        {
            return Task.FromResult((this.winBizData.JournalEntries ?? new List<WinBizJournalEntry>())
                .Where(j => j.CostJournal != null)
                .Select(j => new WinBizBuchung
                {
                    Konto = j.CostJournal.AmountDebit != 0 ? j.CreditAccount : j.DebitAccount,
                    Gegenkonto = j.CostJournal.AmountDebit != 0 ? j.DebitAccount : j.CreditAccount,
                    Kostenträger = j.CostJournal.CostUnitAccountNr,
                    Soll = j.CostJournal.AmountDebit,
                    Haben = j.CostJournal.AmountCredit
                })
                .ToList());
        }

        /// <summary>
        /// The journal amounts debited to the accounts that the given bookings split to cost units,
        /// the entries without a split included, so the difference to the cost units shows them.
        /// </summary>
        public Task<decimal> GetDebitFinancialAccountingAsync(List<WinBizBuchung> winBizAccounts)
        {
            return Task.FromResult((this.winBizData.JournalEntries ?? new List<WinBizJournalEntry>())
                .Where(j => winBizAccounts.Any(a => a.Gegenkonto == j.DebitAccount)).Sum(j => j.Amount));
        }

        /// <summary>
        /// The journal amounts credited to the accounts that the given bookings split to cost units,
        /// the entries without a split included.
        /// </summary>
        public Task<decimal> GetCreditFinancialAccountingAsync(List<WinBizBuchung> winBizAccounts)
        {
            return Task.FromResult((this.winBizData.JournalEntries ?? new List<WinBizJournalEntry>())
                .Where(j => winBizAccounts.Any(a => a.Gegenkonto == j.CreditAccount)).Sum(j => j.Amount));
        }

        /// <summary>
        /// Credit minus debit of the cost-unit splits booked to a cost unit that WinBiz holds; the
        /// difference to the financial accounting's profit is what went to unknown cost units.
        /// </summary>
        public async Task<decimal> GetBalanceCostUnitsAsync()
        {
            var costUnits = await GetCostUnitsAsync();
            var bookings = await GetAccountingDataAsync();
            return bookings.Where(b => costUnits.Any(c => c.KostenkontoNr == b.Kostenträger)).Sum(b => (b.Haben ?? 0) - (b.Soll ?? 0));
        }
    }
}

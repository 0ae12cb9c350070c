using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
    /// <summary>
    /// Splits the nominal accounts into the accounts of the three inventories of the side menu:
    /// animal inventory accounts are the balance accounts of the animal types, stock accounts
    /// those of the stock products (both from the At tables), receivables the other receivable
    /// accounts (11xx).
    /// </summary>
    public static class AccountsHelper
    {
        public static async Task<List<Sachkonto>> GetAnimalInventoryAccountsAsync(List<Sachkonto> accounts)
        {
            await AtSharedCache.LoadAtTierartAsync();
            var animalAccounts = AtSharedCache.AtTierarts.Select(t => t.Bilanzkonto).ToList();
            return accounts.Where(a => animalAccounts.Contains(a.KontoNr)).OrderBy(a => a.KontoNr).ToList();
        }

        public static async Task<List<Sachkonto>> GetStockInventoryAccountsAsync(List<Sachkonto> accounts)
        {
            await AtSharedCache.LoadAtVorratInventarProduktAsync();
            var stockAccounts = AtSharedCache.AtVorratInventarProdukts.Select(p => p.Bilanzkonto).ToList();
            return accounts.Where(a => stockAccounts.Contains(a.KontoNr)).OrderBy(a => a.KontoNr).ToList();
        }

        public static async Task<List<Sachkonto>> GetDemandsAccountsAsync(List<Sachkonto> accounts)
        {
            var inventoryAccounts = (await GetAnimalInventoryAccountsAsync(accounts)).Concat(await GetStockInventoryAccountsAsync(accounts)).ToList();
            return accounts.Where(a => a.KontoNr != null && a.KontoNr.StartsWith("11") && !a.IsTitle && !inventoryAccounts.Contains(a))
                           .OrderBy(a => a.KontoNr).ToList();
        }
    }
}

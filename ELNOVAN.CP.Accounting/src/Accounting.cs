/*
 * Implements IAccounting as a thin local facade. Every method builds a new ServiceFactory, asks it
 * for the IAccounting registered in the Unity configuration, forwards its arguments unchanged and
 * returns that service's result as is. No state survives between calls, so each call reloads the
 * container configuration and resolves the service again. Any exception from resolution or from
 * the service reaches the caller directly.
 */
using System;
using System.Collections.Generic;
using ELNOVAN.Common;
using ELNOVAN.Common.Cashbook;
using ELNOVAN.Common.ServiceInterface;
using System.Threading.Tasks;

namespace ELNOVAN.CP.Accounting
{
    public class Accounting: IAccounting
    {

        /// <summary>
        /// The same pattern repeats in every member below: the factory is a local, so its container
        /// and the resolved service are dropped once the call returns. loadOnlyActiveAccounts
        /// defaults to true, so a caller must pass false to include inactive accounts.
        /// </summary>
        public List<Sachkonto> GetNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetAccountingService().GetNominalAccounts(mandantID, loadOnlyActiveAccounts);
        }

        public Sachkonto GetNominalAccount(SecurityUser securityUser, string kontoNr)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetAccountingService().GetNominalAccount(securityUser,kontoNr);
        }

        public Kostenkonto GetCostUnit(SecurityUser securityUser, string kontoNr)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetAccountingService().GetCostUnit(securityUser,kontoNr);
        }

        public List<Kostenkonto> GetCostUnits(Guid mandantID, bool loadOnlyActiveCostUnits = true)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetAccountingService().GetCostUnits(mandantID, loadOnlyActiveCostUnits);
        }

        public List<Mehrwertsteuer> GetVatCodes(Guid mandantID, bool loadOnlyActiveVatCodes = true)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetAccountingService().GetVatCodes(mandantID, loadOnlyActiveVatCodes);
        }

        /// <summary>
        /// Awaits the resolved service's task, so the returned Buchung is whatever that service
        /// produces. The three show flags and checkOnly are passed through unchanged, and this
        /// class applies none of them itself.
        /// </summary>
        public async Task<Buchung> SaveAccountEntryAsync(Buchung buchung, SecurityUser securityUser, bool showAccountKind, bool showCostUnit,
                                                         bool showVatCode, bool checkOnly = false)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetAccountingService().SaveAccountEntryAsync(buchung, securityUser, showAccountKind, 
                                                                                     showCostUnit, showVatCode, checkOnly);
        }

        /// <summary>
        /// Returns the service's count for the same mandant and active filter that
        /// GetNominalAccounts takes, without fetching the list here.
        /// </summary>
        public long CountNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetAccountingService().CountNominalAccounts(mandantID, loadOnlyActiveAccounts);
        }

        public async Task<bool> DeleteAccountEntryAsync(Buchung buchung, SecurityUser securityUser)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetAccountingService().DeleteAccountEntryAsync(buchung, securityUser);
        }

        public async Task<MultipleAccountEntriesEditResult> SaveMultipleAccountEntryAsync(SecurityUser securityUser, MultipleAccountEntriesEdit multipleAccountEntriesEdit)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetAccountingService().SaveMultipleAccountEntryAsync(securityUser, multipleAccountEntriesEdit);
        }

        /// <summary>
        /// The account number and the from and to dates go to the service unchanged. This class
        /// checks neither their order nor the account format.
        /// </summary>
        public int GetNextFreeBelegNummer(SecurityUser securityUser, string accountNumber, DateTime from, DateTime to)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetAccountingService().GetNextFreeBelegNummer(securityUser, accountNumber, from, to);
        }
    }
}

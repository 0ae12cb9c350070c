/*
 * Implements IAccounting on the client side of a WCF connection. The constructor opens a channel
 * to the configured endpoint, and each method forwards its arguments through that one channel and
 * returns the service's reply. The channel is shared by all calls on one instance. Once it is
 * faulted, later calls through it fail until a new proxy is constructed.
 */
using System;
using System.Collections.Generic;
using ELNOVAN.Common;
using ELNOVAN.Common.Cashbook;
using System.ServiceModel;
using ELNOVAN.Common.ServiceInterface;
using System.Threading.Tasks;

namespace ELNOVAN.CP.Accounting.Proxy
{
    public class AccountingProxy: IAccounting
    {
        /// <summary>
        /// Channel proxy created in the constructor and used by every method. The ChannelFactory
        /// that made it is not kept in a field.
        /// </summary>
        private IAccounting service;

        public AccountingProxy()
        {
            // "*" tells WCF to take the client endpoint configured for the IAccounting contract in
            // the application config. Construction therefore throws when no such endpoint is
            // configured.
            ChannelFactory<IAccounting> factory = new ChannelFactory<IAccounting>("*");
            service = factory.CreateChannel();
        }

        /// <summary>
        /// Default parameter values declared here apply only when the caller's variable is typed
        /// AccountingProxy. Calls made through IAccounting use the interface's defaults instead.
        /// </summary>
        public List<Sachkonto> GetNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            return service.GetNominalAccounts(mandantID, loadOnlyActiveAccounts);
        }

        public Sachkonto GetNominalAccount(SecurityUser securityUser, string kontoNr)
        {
            return service.GetNominalAccount(securityUser, kontoNr);
        }

        public Kostenkonto GetCostUnit(SecurityUser securityUser, string kontoNr)
        {
            return service.GetCostUnit(securityUser, kontoNr);
        }

        public List<Kostenkonto> GetCostUnits(Guid mandantID, bool loadOnlyActiveCostUnits = true)
        {
            return service.GetCostUnits(mandantID, loadOnlyActiveCostUnits);
        }

        public List<Mehrwertsteuer> GetVatCodes(Guid mandantID, bool loadOnlyActiveVatCodes = true)
        {
            return service.GetVatCodes(mandantID, loadOnlyActiveVatCodes);
        }

        /// <summary>
        /// Awaiting the channel's task means communication errors and service faults surface as
        /// exceptions thrown from this await.
        /// </summary>
        public async Task<Buchung> SaveAccountEntryAsync(Buchung buchung, SecurityUser securityUser, bool showAccountKind, bool showCostUnit,
                                                         bool showVatCode, bool checkOnly = false)
        {
            return await service.SaveAccountEntryAsync(buchung, securityUser, showAccountKind, showCostUnit, showVatCode, checkOnly);
        }

        public long CountNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            return service.CountNominalAccounts(mandantID, loadOnlyActiveAccounts);
        }

        public async Task<bool> DeleteAccountEntryAsync(Buchung buchung, SecurityUser securityUser)
        {
            return await service.DeleteAccountEntryAsync(buchung, securityUser);
        }

        public async Task<MultipleAccountEntriesEditResult> SaveMultipleAccountEntryAsync(SecurityUser securityUser, MultipleAccountEntriesEdit multipleAccountEntriesEdit)
        {
            return await service.SaveMultipleAccountEntryAsync(securityUser, multipleAccountEntriesEdit);
        }

        public int GetNextFreeBelegNummer(SecurityUser securityUser, string accountNumber, DateTime from, DateTime to)
        {
            return service.GetNextFreeBelegNummer(securityUser, accountNumber, from, to);
        }
    }
}

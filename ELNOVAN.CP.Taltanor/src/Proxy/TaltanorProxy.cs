/*
 * Forwards each ITaltanor call over one WCF channel, which is created once in the constructor and
 * shared by all eight methods through the service field. Each method passes its arguments
 * unchanged and returns the remote result; the two async methods await the remote task. Nothing
 * here opens, closes or aborts the channel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using System.ServiceModel;

namespace ELNOVAN.CP.Taltanor.Proxy
{
    /// <summary>
    /// Client-side ITaltanor that forwards every call unchanged over a WCF channel to the remote
    /// service.
    /// </summary>
    public class TaltanorProxy : ITaltanor
    {
        /// <summary>
        /// The channel itself implements ITaltanor, so each method calls the member of the same
        /// name on it. If the channel faults, it stays in this field and later calls on this
        /// instance fail as well.
        /// </summary>
        private ITaltanor service;

        public TaltanorProxy()
        {
            // The "*" name makes WCF take the first client endpoint in configuration whose
            // contract is ITaltanor, so exactly that endpoint entry decides address and binding.
            ChannelFactory<ITaltanor> pipeFactory = new ChannelFactory<ITaltanor>("*");
            // Creating the channel does not contact the server; it opens on the first call, so
            // endpoint or binding errors show up at that first method call.
            service = pipeFactory.CreateChannel();
        }
        public async Task<TaltanorImportGlobalResult> ImportTaltanorFilesAsync(SecurityUser securityUser, List<string> files, bool showCostUnit, VatMethod vatMethod)
        {
            return await service.ImportTaltanorFilesAsync(securityUser, files, showCostUnit, vatMethod);
        }


        /// <summary>
        /// Optional-parameter defaults bind at the caller, so the value sent is whatever this
        /// method receives, false only when the caller omits it.
        /// </summary>
        public string GetUmkontierungsschemaEntries(SecurityUser securityUser, bool restoreDefaults = false)
        {
            return service.GetUmkontierungsschemaEntries(securityUser, restoreDefaults);
        }

        public bool SaveUmkontierungsschemaEntries(SecurityUser securityUser, List<UmkontierungsschemaEntry> umkontierungsschemaEntries)
        {
            return service.SaveUmkontierungsschemaEntries(securityUser, umkontierungsschemaEntries);
        }

        public bool ImportUmkontierungsschema(SecurityUser securityUser, Guid officeId,
            List<UmkontierungsschemaEntry> umkontierungsschemaEntries)
        {
            return service.ImportUmkontierungsschema(securityUser, officeId, umkontierungsschemaEntries);
        }

        public List<MwstCodeZuordnung> GetMwstCodeZuordnungList(SecurityUser securityUser, bool restoreDefaults = false)
        {
            return service.GetMwstCodeZuordnungList(securityUser, restoreDefaults);
        }

        public SaveMwstCodeZuordnungResult SaveMwstCodeZuordnungList(SecurityUser securityUser,
            List<MwstCodeZuordnung> mwstCodeZuordnungList)
        {
            return service.SaveMwstCodeZuordnungList(securityUser, mwstCodeZuordnungList);
        }
        
        public SaveMwstCodeZuordnungResult ImportMwstCodeZuordnungList(SecurityUser securityUser, Guid officeId,
            List<MwstCodeZuordnung> mwstCodeZuordnungList)
        {
            return service.ImportMwstCodeZuordnungList(securityUser, officeId, mwstCodeZuordnungList);
        }
        
        public async Task<List<MandantSetting>> GetAllEinstellungenAsync(SecurityUser securityUser)
        {
            return await service.GetAllEinstellungenAsync(securityUser);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace ELNOVAN.CP.Taltanor
{
    /// <summary>
    /// Facade for callers: each method hands the call unchanged to the ITaltanor implementation
    /// that the container configuration maps, so switching between an in-process service and the
    /// remote proxy is a configuration change only.
    /// </summary>
    public class Taltanor : ITaltanor
    {
        public async Task<TaltanorImportGlobalResult> ImportTaltanorFilesAsync(SecurityUser securityUser, List<string> files, bool showCostUnit, VatMethod vatMethod)
        {
            // A new factory, and with it a new container built from configuration, is created on
            // every call, so each call gets whatever instance the configuration resolves at that
            // moment and no state is shared between calls.
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetTaltanorService().ImportTaltanorFilesAsync(securityUser, files, showCostUnit, vatMethod);
        }

        public string GetUmkontierungsschemaEntries(SecurityUser securityUser, bool restoreDefaults = false)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetTaltanorService().GetUmkontierungsschemaEntries(securityUser, restoreDefaults);
        }

        public bool SaveUmkontierungsschemaEntries(SecurityUser securityUser, List<UmkontierungsschemaEntry> umkontierungsschemaEntries)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetTaltanorService().SaveUmkontierungsschemaEntries(securityUser, umkontierungsschemaEntries);
        }

        public bool ImportUmkontierungsschema(SecurityUser securityUser, Guid officeId,
            List<UmkontierungsschemaEntry> umkontierungsschemaEntries)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetTaltanorService().ImportUmkontierungsschema(securityUser, officeId, umkontierungsschemaEntries);
        }
        
        public List<MwstCodeZuordnung> GetMwstCodeZuordnungList(SecurityUser securityUser, bool restoreDefaults = false)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetTaltanorService().GetMwstCodeZuordnungList(securityUser, restoreDefaults);
        }

        public SaveMwstCodeZuordnungResult SaveMwstCodeZuordnungList(SecurityUser securityUser,
            List<MwstCodeZuordnung> mwstCodeZuordnungList)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetTaltanorService().SaveMwstCodeZuordnungList(securityUser, mwstCodeZuordnungList);
        }
        
        public SaveMwstCodeZuordnungResult ImportMwstCodeZuordnungList(SecurityUser securityUser, Guid officeId,
            List<MwstCodeZuordnung> mwstCodeZuordnungList)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return serviceFactory.GetTaltanorService().ImportMwstCodeZuordnungList(securityUser, officeId,
                mwstCodeZuordnungList);
        }
        
        public async Task<List<MandantSetting>> GetAllEinstellungenAsync(SecurityUser securityUser)
        {
            ServiceFactory serviceFactory = new ServiceFactory();
            return await serviceFactory.GetTaltanorService().GetAllEinstellungenAsync(securityUser);
        }
    }

    /// <summary>
    /// Builds the ITaltanor implementation from the application's Unity configuration section
    /// rather than from code, so the concrete service is chosen at deployment time.
    /// </summary>
    public class ServiceFactory
    {
        private IUnityContainer container;

        public ServiceFactory()
        {
            container = new UnityContainer();
            // Must run before any Resolve; without the loaded mappings the container has no
            // registration for the ITaltanor interface and resolution fails.
            container.LoadConfiguration();
        }

        public ITaltanor GetTaltanorService()
        {
            // Returns whichever type the configuration maps to ITaltanor, for example
            // TaltanorProxy; a fresh instance unless the configuration sets a lifetime manager.
            return container.Resolve<ITaltanor>();
        }
    }
}

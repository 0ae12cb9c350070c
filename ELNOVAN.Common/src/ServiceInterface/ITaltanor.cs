/*
 * Declares the WCF service contract for Taltanor data: importing files, keeping the
 * Umkontierungsschema entries and the MwstCodeZuordnung list, and reading mandant settings. Every
 * operation takes a SecurityUser first.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ELNOVAN.Common.ServiceInterface
{
    [ServiceContract]
    public interface ITaltanor
    {
        [OperationContract]
        Task<TaltanorImportGlobalResult> ImportTaltanorFilesAsync(SecurityUser securityUser, List<string> files, bool showCostUnit, VatMethod vatMethod);

        /// <summary>
        /// Returns a string, while saving and importing take a list of UmkontierungsschemaEntry
        /// objects.
        /// </summary>
        [OperationContract]
        string GetUmkontierungsschemaEntries(SecurityUser securityUser, bool restoreDefaults = false);

        [OperationContract]
        bool SaveUmkontierungsschemaEntries(SecurityUser securityUser, List<UmkontierungsschemaEntry> umkontierungsschemaEntries);

        /// <summary>
        /// The Import variants take an officeId that the Save variants do not.
        /// </summary>
        [OperationContract]
        bool ImportUmkontierungsschema(SecurityUser securityUser, Guid officeId, List<UmkontierungsschemaEntry> umkontierungsschemaEntries);

        [OperationContract]
        List<MwstCodeZuordnung> GetMwstCodeZuordnungList(SecurityUser securityUser, bool restoreDefaults);

        [OperationContract]
        SaveMwstCodeZuordnungResult SaveMwstCodeZuordnungList(SecurityUser securityUser, List<MwstCodeZuordnung> mwstCodeZuordnungList);

        [OperationContract]
        SaveMwstCodeZuordnungResult ImportMwstCodeZuordnungList(SecurityUser securityUser, Guid officeId, List<MwstCodeZuordnung> mwstCodeZuordnungList);

        [OperationContract]
        Task<List<MandantSetting>> GetAllEinstellungenAsync(SecurityUser securityUser);
    }
}

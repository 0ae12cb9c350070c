/*
 * Only signatures are declared here, with no logic. A caller gets a SecurityUser from Login and
 * passes it back into nearly every other operation. The only exceptions are GetInstallationType,
 * GetNewInstallation, GetDatabaseVersion, Login, GetUserSettings, GetOffices and
 * GetCurrentUserSettingsAsync, which have no caller identity among their arguments. Arguments and
 * results cross the WCF boundary by serialization, so the client and service each hold their own
 * copy. None of the operations is marked one-way, so each call, including void and Task ones,
 * waits for a reply and can surface service faults.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.WinBiz;

namespace ELNOVAN.Common.ServiceInterface
{
    /// <summary>
    /// WCF contract for management: offices, Mandants and their settings, users, user groups,
    /// login, apps usage, alarms, exports and backups.
    /// </summary>
    [ServiceContract]
    public interface IManagement
    {
        /// <summary>
        /// WCF requires operation names to be unique within a contract, so an overload of any
        /// method here would need a distinct Name on its OperationContract attribute.
        /// </summary>
        [OperationContract]
        InstallationType GetInstallationType();

        [OperationContract]
        bool GetNewInstallation(InstallationType installationType);

        [OperationContract]
        string GetDatabaseVersion();

        /// <summary>
        /// The count, page and page-index queries take the same filter list, so paging math stays
        /// consistent only when a caller passes identical filter values to all three. The C#
        /// defaults on the trailing parameters are filled in at the caller's compile time from this
        /// declaration. They are not part of the service metadata, so a proxy generated from that
        /// metadata has to supply every argument.
        /// </summary>
        [OperationContract]
        int GetMandantCount(SecurityUser securityUser, bool onlyDeleted, string searchPattern, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false);

        [OperationContract]
        List<Mandant> GetMandants(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false);

        [OperationContract]
        List<Mandant> GetMandantsByUserGroup(SecurityUser securityUser, UserGroup userGroup);

        /// <summary>
        /// This takes both pageSize and pageIndex, like GetMandants, and returns an int, so it
        /// hands back a page index for the given filters rather than a list.
        /// </summary>
        [OperationContract]
        int GetMandantPageIndex(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false);

        [OperationContract]
        Mandant GetMandant(Guid mandantID, SecurityUser securityUser);

        [OperationContract]
        Task<List<ExportBuchungRun>> GetBuchungsExportDatesAsync(SecurityUser securityUser);

        /// <summary>
        /// The Mandant goes to the service as a serialized copy, so any values the service assigns
        /// while saving reach the client only through the returned Mandant. Callers should continue
        /// with the returned object, and the same holds for SaveUser, SaveUserGroup, SaveOffice and
        /// the template and alarm saves.
        /// </summary>
        [OperationContract]
        Task<Mandant> SaveMandantAsync(Mandant mandant, SecurityUser securityUser);

        [OperationContract]
        bool DeleteMandant(Mandant mandant, SecurityUser securityUser);

        [OperationContract]
        Task<bool> RemoveMandantAsync(Mandant mandant, SecurityUser securityUser);

        [OperationContract]
        Task<bool> SaveMandantSettingsAsync(List<MandantSetting> mandantSettings, SecurityUser securityUser);

        /// <summary>
        /// The year is nullable, so both settings queries can be called without naming a year.
        /// </summary>
        [OperationContract]
        List<MandantSetting> GetMandantSettings(SecurityUser securityUser, int? year);

        [OperationContract]
        Task<MandantSetting> GetMandantSettingAsync(SecurityUser securityUser, string key, int? year);

        [OperationContract]
        Mandant GetDemoMandant(SecurityUser securityUser);

        [OperationContract]
        void UpdateDemoMandantsManually(SecurityUser securityUser);

        [OperationContract]
        void SendDemoUserReminderEmailsManually(SecurityUser securityUser);

        /// <summary>
        /// The nullable role and the showOnlySameMandant flag both default to values that add no
        /// extra argument at the call site, so GetUsers(securityUser, false) is a complete call.
        /// </summary>
        [OperationContract]
        List<User> GetUsers(SecurityUser securityUser, bool onlyDeleted, Role? role = null, bool showOnlySameMandant = false);

        [OperationContract]
        List<User> GetUsersByMandant(SecurityUser securityUser, Mandant mandant);

        [OperationContract]
        List<User> GetUsersByUserGroup(SecurityUser securityUser, UserGroup userGroup);

        [OperationContract]
        List<User> GetUsersForUserGroups(SecurityUser securityUser);

        [OperationContract]
        User GetUser(Guid userId, SecurityUser securityUser);

        /// <summary>
        /// Login is the only operation taking plain credentials, and it returns the SecurityUser
        /// that the other operations expect.
        /// </summary>
        [OperationContract]
        SecurityUser Login(string userName, string password);

        /// <summary>
        /// Here the SecurityUser is the user being confirmed, passed together with the chosen
        /// TanSendingMethod, and the result is only a bool.
        /// </summary>
        [OperationContract]
        bool RequestTanConfirmation(SecurityUser user, TanSendingMethod tanSendingMethod);

        /// <summary>
        /// This takes the same kind of SecurityUser plus the TAN as text, and reports the outcome
        /// as a bool instead of returning a new SecurityUser.
        /// </summary>
        [OperationContract]
        bool TanConfirmationLogin(SecurityUser user, string tan);

        [OperationContract]
        User SaveUser(User user, SecurityUser securityUser);

        [OperationContract]
        bool DeactivateUser(User user, SecurityUser securityUser);

        [OperationContract]
        bool HasUserMandantAssociations(User user, SecurityUser securityUser);

        [OperationContract]
        bool SaveUserSettings(List<UserSetting> userSettings, SecurityUser securityUser);

        /// <summary>
        /// GetUserSettings is keyed by a bare user id with no SecurityUser, unlike
        /// SaveUserSettings, which takes one.
        /// </summary>
        [OperationContract]
        List<UserSetting> GetUserSettings(Guid userId);

        [OperationContract]
        bool RemoveUser(User user, SecurityUser securityUser);

        [OperationContract]
        List<UserGroup> GetUserGroups(SecurityUser securityUser);

        [OperationContract]
        List<UserGroup> GetBelongingUserGroupsByUser(SecurityUser securityUser, User user);

        [OperationContract]
        List<UserGroup> GetBelongingUserGroupsByMandant(SecurityUser securityUser, Mandant mandant);

        [OperationContract]
        UserGroup SaveUserGroup(SecurityUser securityUser, UserGroup userGroup);

        [OperationContract]
        bool RemoveUserGroup(SecurityUser securityUser, UserGroup userGroup);

        [OperationContract]
        Task<List<Feature>> GetFeaturesAsync(SecurityUser securityUser);

        [OperationContract]
        Task<List<AppsUsage>> GetAppsUsagesAsync(Guid officeId, SecurityUser securityUser);

        [OperationContract]
        Office GetOffice(Guid officeId, SecurityUser securityUser);

        /// <summary>
        /// GetOffices takes no arguments, whereas GetOfficesSelective takes a SecurityUser, so only
        /// the second can vary its answer by caller.
        /// </summary>
        [OperationContract]
        List<Office> GetOffices();

        [OperationContract]
        List<Office> GetOfficesSelective(SecurityUser securityUser);

        [OperationContract]
        Office SaveOffice(Office office, SecurityUser securityUser);

        [OperationContract]
        bool RemoveOffice(Office office, SecurityUser securityUser);

        [OperationContract]
        bool HasOfficeMandantAssociations(Office office, SecurityUser securityUser);

        [OperationContract]
        bool HasOfficeUserAssociations(Office office, SecurityUser securityUser);

        /// <summary>
        /// This returns a plain Task with no result, yet as a request-reply operation the caller
        /// still waits for the service to finish and receives any fault it raises.
        /// </summary>
        [OperationContract]
        Task IncrementAppsUsageAsync(SecurityUser securityUser, Mandant mandant, AppIdentification appUsageIdentification);

        [OperationContract]
        Task<InventarDataResult> HasInventarDataAsync(SecurityUser securityUser);

        [OperationContract]
        Task<BookingBankingDataResult> HasBookingBankingDataAsync(SecurityUser securityUser, Guid mandantId);

        [OperationContract]
        Task<List<TransitoryPostingsTemplate>> GetAllTransitoryPostingTemplatesAsync(SecurityUser securityUser);

        [OperationContract]
        Task<TransitoryPostingsTemplate> SaveTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate);

        [OperationContract]
        Task<TransitoryPostingsTemplate> SetDefaultTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate);

        [OperationContract]
        Task<bool> DeleteTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate);

        [OperationContract]
        Task<UserAlarm> SaveUserAlarmAsync(SecurityUser securityUser, UserAlarm userAlarm);

        [OperationContract]
        Task<List<UserAlarm>> GetUserAlarmsAsync(SecurityUser securityUser, bool onlyActiveAlarms = true);

        [OperationContract]
        Task<bool> DeleteUserAlarmAsync(SecurityUser securityUser, UserAlarm userAlarm);

        [OperationContract]
        Task<List<UserAlarm>> GetUserAlarmsByClientUserAsync(SecurityUser securityUser);

        [OperationContract]
        Task<UserAlarmUser> SaveUserAlarmSeenOn(SecurityUser securityUser, UserAlarm userAlarm);

        /// <summary>
        /// exportDatum is required, while from and to are nullable, so either end of the range may
        /// be left open. The four bools select which parts go into the returned string.
        /// </summary>
        [OperationContract]
        string ExportJournal4WinBiz9(SecurityUser securityUser, bool isMwstUnterstellt, bool exportJaurnal, bool exportInventar, bool exportWiederholung, DateTime exportDatum, DateTime? from, DateTime? to);

        /// <summary>
        /// The two ExportSerieRemove operations take only the export date beside the SecurityUser,
        /// and each returns text.
        /// </summary>
        [OperationContract]
        string ExportSerieRemoveDates(SecurityUser securityUser, DateTime exportDatum);

        [OperationContract]
        string ExportSerieRemoveAccountEntries(SecurityUser securityUser, DateTime exportDatum);

        [OperationContract]
        Task<WinBizDataPoolResult> SendWinBizDataToDataPoolAsync(SecurityUser securityUser, WinBizDataPoolEntity winBizEntity);

        /// <summary>
        /// Neither backup nor restore takes a Mandant or an id, so the Mandant they act on is not
        /// chosen through their own parameters.
        /// </summary>
        [OperationContract]
        Task<string> BackupMandantAsync(SecurityUser securityUser);

        /// <summary>
        /// Restores the current Mandant from a backup (the text BackupMandantAsync gives, compressed
        /// with Zip.CompressString); returns the error text, empty on success.
        /// </summary>
        [OperationContract]
        Task<string> RestoreMandantAsync(string backup, SecurityUser securityUser);

        /// <summary>
        /// All four copy flags default to true, so a call giving only the number and description
        /// copies every part. Passing false for a flag leaves that part out.
        /// </summary>
        [OperationContract]
        Task<bool> CopyMandantAsync(SecurityUser securityUser, int newMandantNumber, string mandantDescription, bool copyBasics = true, bool copyBanking = true, bool copyBooking = true, bool copyFarmdata = true);

        /// <summary>
        /// This checks a number of the same int kind that CopyMandantAsync takes as
        /// newMandantNumber.
        /// </summary>
        [OperationContract]
        Task<bool> IsNewMandantNumberAsync(SecurityUser securityUser, int mandantNumber);

        [OperationContract]
        List<TreuhandstelleAppsUsageDataItem> GetTreuhandstelleAppsUsageDataItems(SecurityUser securityUser, DateTime keyDate);

        /// <summary>
        /// This takes no arguments at all, so whose settings it returns cannot come from its
        /// parameters.
        /// </summary>
        [OperationContract]
        Task<List<UserSetting>> GetCurrentUserSettingsAsync();

        [OperationContract]
        Task<FarmdataDocumentNumber> GetFarmdataDocumentNumberAsync(SecurityUser securityUser);

        [OperationContract]
        Task<FarmdataDocumentNumber> SaveFarmdataDocumentNumberAsync(SecurityUser securityUser, FarmdataDocumentNumber farmdataDocumentNumber);

        [OperationContract]
        Task<string> ImportMandantFromCashAsync(string xml, SecurityUser securityUser);

        /// <summary>
        /// Both imports take their source as an XML string and return text. The WinBiz import also
        /// takes an int importOrders beside the SecurityUser.
        /// </summary>
        [OperationContract]
        Task<string> ImportWinBizDatabaseAsync(string xml, SecurityUser securityUser, int importOrders);
    }
}

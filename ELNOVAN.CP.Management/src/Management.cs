/*
 * Implements IManagement by pure delegation. Each method constructs a ServiceFactory, which loads
 * the Unity configuration into a fresh container and resolves IManagement from it, then passes its
 * own arguments through in the same order and returns whatever the resolved service returns. The
 * class has no fields, so calls share no state and may come in any order. The only link between
 * calls is the data a caller passes back, such as the SecurityUser from Login that most members
 * take. Exceptions from loading the configuration, from resolution or from the service reach the
 * caller unchanged, either thrown directly or through the returned task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.Common.WinBiz;

namespace ELNOVAN.CP.Management
{
	/// <summary>
	/// Client facade over whatever IManagement the Unity configuration maps: every member builds a
	/// new ServiceFactory and forwards the call unchanged, so nothing is kept between calls.
	/// </summary>
	public class Management : IManagement
	{
		/// <summary>
		/// Takes no argument, so the service is asked with no caller context at all;
		/// GetNewInstallation and GetDatabaseVersion likewise send no SecurityUser.
		/// </summary>
		public InstallationType GetInstallationType()
		{
			// A new factory builds a new container, so any singleton lifetime the Unity
			// configuration declares lasts only for this one call; the same applies to every
			// member below.
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetInstallationType();
		}

		/// <summary>
		/// installationType is forwarded as is, and the bool answer is returned unchanged.
		/// </summary>
		public bool GetNewInstallation(InstallationType installationType)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetNewInstallation(installationType);
		}

		/// <summary>
		/// The version comes back as a raw string; nothing here parses or compares it.
		/// </summary>
		public string GetDatabaseVersion()
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetDatabaseVersion();
		}

		/// <summary>
		/// The defaults here (no role, no user, both flags false) apply only when the call is
		/// compiled against Management; C# takes default arguments from the type used at the call
		/// site, so a call through IManagement uses the interface's defaults.
		/// </summary>
		public int GetMandantCount(SecurityUser securityUser, bool onlyDeleted, string searchPattern, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetMandantCount(securityUser, onlyDeleted, searchPattern, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe);
		}

		/// <summary>
		/// Takes the filters of GetMandantCount plus pageSize and pageIndex; userForRightsGroup
		/// sits where filterUser sits there, so one set of filter arguments can feed both calls,
		/// and pageIndex defaults to 0.
		/// </summary>
		public List<Mandant> GetMandants(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex = 0, Role? filterRole = null, User userForRightsGroup = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetMandants(securityUser, onlyDeleted, searchPattern, pageSize, pageIndex, filterRole, userForRightsGroup, showUnassociatedUsers, showOnlyAssignedToMe);
		}

		public List<Mandant> GetMandantsByUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetMandantsByUserGroup(securityUser, userGroup);
		}

		/// <summary>
		/// Forwards pageSize and pageIndex together with the same filters and returns the service's
		/// int; no page arithmetic is done in this class.
		/// </summary>
		public int GetMandantPageIndex(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetMandantPageIndex(securityUser, onlyDeleted, searchPattern, pageSize, pageIndex, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe);
		}

		/// <summary>
		/// Here the id comes first and securityUser second, as in GetUser and GetOffice, while most
		/// members lead with securityUser; the differing types turn a swapped pair into a compile
		/// error.
		/// </summary>
		public Mandant GetMandant(Guid mandantID, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetMandant(mandantID, securityUser);
		}

		/// <summary>
		/// Because the method is async, a failure while the factory loads the configuration or
		/// resolves the service is stored in the returned task instead of being thrown at the call,
		/// unlike in the synchronous members.
		/// </summary>
		public async Task<List<ExportBuchungRun>> GetBuchungsExportDatesAsync(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetBuchungsExportDatesAsync(securityUser);
		}

		/// <summary>
		/// The saved Mandant comes from the service and nothing here copies it onto the argument,
		/// so callers use the return value to see what the service produced.
		/// </summary>
		public async Task<Mandant> SaveMandantAsync(Mandant mandant, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SaveMandantAsync(mandant, securityUser);
		}

		/// <summary>
		/// DeleteMandant and RemoveMandantAsync both forward directly, so any difference between
		/// deleting and removing lies entirely in the service.
		/// </summary>
		public bool DeleteMandant(Mandant mandant, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().DeleteMandant(mandant, securityUser);
		}

		public async Task<bool> RemoveMandantAsync(Mandant mandant, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().RemoveMandantAsync(mandant, securityUser);
		}

		/// <summary>
		/// The whole list is sent in one call; an empty or null list is forwarded unchanged.
		/// </summary>
		public async Task<bool> SaveMandantSettingsAsync(List<MandantSetting> mandantSettings, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SaveMandantSettingsAsync(mandantSettings, securityUser);
		}

		/// <summary>
		/// year defaults to null and is passed through, leaving the meaning of a missing year to
		/// the service.
		/// </summary>
		public List<MandantSetting> GetMandantSettings(SecurityUser securityUser, int? year = null)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetMandantSettings(securityUser, year);
		}

		/// <summary>
		/// key and the optional year go through unchanged; no key check or trimming happens here.
		/// </summary>
		public async Task<MandantSetting> GetMandantSettingAsync(SecurityUser securityUser, string key, int? year = null)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetMandantSettingAsync(securityUser, key, year);
		}

		/// <summary>
		/// Only securityUser is sent; the caller names no Mandant.
		/// </summary>
		public Mandant GetDemoMandant(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetDemoMandant(securityUser);
		}

		/// <summary>
		/// Returns nothing, so the caller learns of a failure only through an exception from the
		/// container or the service; the same holds for SendDemoUserReminderEmailsManually.
		/// </summary>
		public void UpdateDemoMandantsManually(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			sf.GetManagementService().UpdateDemoMandantsManually(securityUser);
		}

		public void SendDemoUserReminderEmailsManually(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			sf.GetManagementService().SendDemoUserReminderEmailsManually(securityUser);
		}

		/// <summary>
		/// With the defaults, no role filter is sent and showOnlySameMandant is false.
		/// </summary>
		public List<User> GetUsers(SecurityUser securityUser, bool onlyDeleted, Role? role = null, bool showOnlySameMandant = false)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetUsers(securityUser, onlyDeleted, role, showOnlySameMandant);
		}

		/// <summary>
		/// The Mandant object itself is sent, not its id, so whatever state the caller holds in it
		/// reaches the service.
		/// </summary>
		public List<User> GetUsersByMandant(SecurityUser securityUser, Mandant mandant)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetUsersByMandant(securityUser, mandant);
		}

		public List<User> GetUsersByUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetUsersByUserGroup(securityUser, userGroup);
		}

		/// <summary>
		/// Takes only securityUser; no group or Mandant filter is passed at this level.
		/// </summary>
		public List<User> GetUsersForUserGroups(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetUsersForUserGroups(securityUser);
		}

		/// <summary>
		/// userId precedes securityUser, matching GetMandant.
		/// </summary>
		public User GetUser(Guid userId, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetUser(userId, securityUser);
		}

		/// <summary>
		/// userName and password are forwarded unaltered; the returned SecurityUser is the type
		/// most other members take as their context argument.
		/// </summary>
		public SecurityUser Login(string userName, string password)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().Login(userName, password);
		}

		/// <summary>
		/// In both TAN members the SecurityUser is named user; tanSendingMethod and the tan text
		/// are forwarded without any check.
		/// </summary>
		public bool RequestTanConfirmation(SecurityUser user, TanSendingMethod tanSendingMethod)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().RequestTanConfirmation(user, tanSendingMethod);
		}

		public bool TanConfirmationLogin(SecurityUser user, string tan)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().TanConfirmationLogin(user, tan);
		}

		/// <summary>
		/// Like SaveMandantAsync, this returns the service's User; nothing here writes the result
		/// back into the argument.
		/// </summary>
		public User SaveUser(User user, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().SaveUser(user, securityUser);
		}

		public bool DeactivateUser(User user, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().DeactivateUser(user, securityUser);
		}

		/// <summary>
		/// The bool comes straight from the service; this class adds no caching, so each check is a
		/// new call.
		/// </summary>
		public bool HasUserMandantAssociations(User user, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().HasUserMandantAssociations(user, securityUser);
		}

		public bool SaveUserSettings(List<UserSetting> userSettings, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().SaveUserSettings(userSettings, securityUser);
		}

		/// <summary>
		/// Takes a user id and no SecurityUser, so only the id reaches the service.
		/// </summary>
		public List<UserSetting> GetUserSettings(Guid userId)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetUserSettings(userId);
		}

		public bool RemoveUser(User user, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().RemoveUser(user, securityUser);
		}

		/// <summary>
		/// The group members all pass securityUser first and the group, user or Mandant second, the
		/// reverse of SaveUser and SaveMandantAsync.
		/// </summary>
		public List<UserGroup> GetUserGroups(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetUserGroups(securityUser);
		}

		public List<UserGroup> GetBelongingUserGroupsByUser(SecurityUser securityUser, User user)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetBelongingUserGroupsByUser(securityUser, user);
		}

		public List<UserGroup> GetBelongingUserGroupsByMandant(SecurityUser securityUser, Mandant mandant)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetBelongingUserGroupsByMandant(securityUser, mandant);
		}

		public UserGroup SaveUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().SaveUserGroup(securityUser, userGroup);
		}

		public bool RemoveUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().RemoveUserGroup(securityUser, userGroup);
		}

		public async Task<List<Feature>> GetFeaturesAsync(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetFeaturesAsync(securityUser);
		}

		/// <summary>
		/// officeId comes first and securityUser follows, as with GetOffice.
		/// </summary>
		public async Task<List<AppsUsage>> GetAppsUsagesAsync(Guid officeId, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetAppsUsagesAsync(officeId, securityUser);
		}

		public Office GetOffice(Guid officeId, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetOffice(officeId, securityUser);
		}

		/// <summary>
		/// GetOffices sends no SecurityUser while GetOfficesSelective sends one, so the choice of
		/// member decides whether the service gets the caller's context.
		/// </summary>
		public List<Office> GetOffices()
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetOffices();
		}

		public List<Office> GetOfficesSelective(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetOfficesSelective(securityUser);
		}

		public Office SaveOffice(Office office, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().SaveOffice(office, securityUser);
		}

		public bool RemoveOffice(Office office, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().RemoveOffice(office, securityUser);
		}

		/// <summary>
		/// HasOfficeMandantAssociations and HasOfficeUserAssociations each make a separate service
		/// call, each with its own container.
		/// </summary>
		public bool HasOfficeMandantAssociations(Office office, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().HasOfficeMandantAssociations(office, securityUser);
		}

		public bool HasOfficeUserAssociations(Office office, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().HasOfficeUserAssociations(office, securityUser);
		}

		/// <summary>
		/// Returns a plain Task: awaiting it only tells the caller whether the increment completed
		/// or faulted.
		/// </summary>
		public async Task IncrementAppsUsageAsync(SecurityUser securityUser, Mandant mandant, AppIdentification appUsageIdentification)
		{
			ServiceFactory sf = new ServiceFactory();
			await sf.GetManagementService().IncrementAppsUsageAsync(securityUser, mandant, appUsageIdentification);
		}

		public async Task<InventarDataResult> HasInventarDataAsync(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().HasInventarDataAsync(securityUser);
		}

		/// <summary>
		/// Unlike HasInventarDataAsync, this member passes a Mandant id explicitly.
		/// </summary>
		public async Task<BookingBankingDataResult> HasBookingBankingDataAsync(SecurityUser securityUser, Guid mandantId)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().HasBookingBankingDataAsync(securityUser, mandantId);
		}

		public async Task<List<TransitoryPostingsTemplate>> GetAllTransitoryPostingTemplatesAsync(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetAllTransitoryPostingTemplatesAsync(securityUser);
		}

		public async Task<TransitoryPostingsTemplate> SaveTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SaveTransitoryPostingsTemplateAsync(securityUser, transitoryPostingsTemplate);
		}

		public async Task<TransitoryPostingsTemplate> SetDefaultTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SetDefaultTransitoryPostingsTemplateAsync(securityUser, transitoryPostingsTemplate);
		}

		public async Task<bool> DeleteTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().DeleteTransitoryPostingsTemplateAsync(securityUser, transitoryPostingsTemplate);
		}

		public async Task<UserAlarm> SaveUserAlarmAsync(SecurityUser securityUser, UserAlarm userAlarm)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SaveUserAlarmAsync(securityUser, userAlarm);
		}

		public async Task<List<UserAlarm>> GetUserAlarmsAsync(SecurityUser securityUser, bool onlyActiveAlarms = true)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetUserAlarmsAsync(securityUser, onlyActiveAlarms);
		}

		public async Task<bool> DeleteUserAlarmAsync(SecurityUser securityUser, UserAlarm userAlarm)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().DeleteUserAlarmAsync(securityUser, userAlarm);
		}

		public async Task<List<UserAlarm>> GetUserAlarmsByClientUserAsync(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetUserAlarmsByClientUserAsync(securityUser);
		}

		/// <summary>
		/// Returns a UserAlarmUser, not the UserAlarm passed in.
		/// </summary>
		public async Task<UserAlarmUser> SaveUserAlarmSeenOn(SecurityUser securityUser, UserAlarm userAlarm)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SaveUserAlarmSeenOn(securityUser, userAlarm);
		}

		/// <summary>
		/// from and to are nullable and are forwarded as null when absent, while exportDatum must
		/// always be given; the export comes back as one string.
		/// </summary>
		public string ExportJournal4WinBiz9(SecurityUser securityUser, bool isMwstUnterstellt, bool exportJaurnal, bool exportInventar, bool exportWiederholung, DateTime exportDatum, DateTime? from, DateTime? to)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().ExportJournal4WinBiz9(securityUser, isMwstUnterstellt, exportJaurnal, exportInventar, exportWiederholung, exportDatum, from, to);
		}

		/// <summary>
		/// ExportSerieRemoveDates and ExportSerieRemoveAccountEntries take the same exportDatum,
		/// and each returns a string from its own service call.
		/// </summary>
		public string ExportSerieRemoveDates(SecurityUser securityUser, DateTime exportDatum)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().ExportSerieRemoveDates(securityUser, exportDatum);
		}

		public string ExportSerieRemoveAccountEntries(SecurityUser securityUser, DateTime exportDatum)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().ExportSerieRemoveAccountEntries(securityUser, exportDatum);
		}

		public async Task<WinBizDataPoolResult> SendWinBizDataToDataPoolAsync(SecurityUser securityUser, WinBizDataPoolEntity winBizEntity)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SendWinBizDataToDataPoolAsync(securityUser, winBizEntity);
		}

		/// <summary>
		/// The backup is returned as a string, the same type RestoreMandantAsync takes as backup.
		/// </summary>
		public async Task<string> BackupMandantAsync(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().BackupMandantAsync(securityUser);
		}

		public async Task<string> RestoreMandantAsync(string backup, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().RestoreMandantAsync(backup, securityUser);
		}

		/// <summary>
		/// All four copy flags default to true, so CopyMandantAsync(user, 7, "Copy") forwards true
		/// for copyBasics, copyBanking, copyBooking and copyFarmdata.
		/// </summary>
		public async Task<bool> CopyMandantAsync(SecurityUser securityUser, int newMandantNumber, string mandantDescription, bool copyBasics = true, bool copyBanking = true, bool copyBooking = true, bool copyFarmdata = true)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().CopyMandantAsync(securityUser, newMandantNumber, mandantDescription, copyBasics, copyBanking, copyBooking, copyFarmdata);
		}

		/// <summary>
		/// A number can be checked here before CopyMandantAsync, but nothing in this class links
		/// the two calls.
		/// </summary>
		public async Task<bool> IsNewMandantNumberAsync(SecurityUser securityUser, int mandantNumber)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().IsNewMandantNumberAsync(securityUser, mandantNumber);
		}

		/// <summary>
		/// keyDate is forwarded exactly as given.
		/// </summary>
		public List<TreuhandstelleAppsUsageDataItem> GetTreuhandstelleAppsUsageDataItems(SecurityUser securityUser, DateTime keyDate)
		{
			ServiceFactory sf = new ServiceFactory();
			return sf.GetManagementService().GetTreuhandstelleAppsUsageDataItems(securityUser, keyDate);
		}

		/// <summary>
		/// Takes no argument at all; which user's settings come back is decided by the service.
		/// </summary>
		public async Task<List<UserSetting>> GetCurrentUserSettingsAsync()
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetCurrentUserSettingsAsync();
		}

		public async Task<FarmdataDocumentNumber> GetFarmdataDocumentNumberAsync(SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().GetFarmdataDocumentNumberAsync(securityUser);
		}

		public async Task<FarmdataDocumentNumber> SaveFarmdataDocumentNumberAsync(SecurityUser securityUser, FarmdataDocumentNumber farmdataDocumentNumber)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().SaveFarmdataDocumentNumberAsync(securityUser, farmdataDocumentNumber);
		}

		/// <summary>
		/// Returns the service's string directly and lets an exception escape through the task;
		/// ManagementImport wraps this same call with status events and turns an exception into
		/// ErrorText instead.
		/// </summary>
		public async Task<string> ImportMandantFromCashAsync(string xml, SecurityUser securityUser)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().ImportMandantFromCashAsync(xml, securityUser);
		}

		/// <summary>
		/// importOrders is forwarded as an int without any range check.
		/// </summary>
		public async Task<string> ImportWinBizDatabaseAsync(string xml, SecurityUser securityUser, int importOrders)
		{
			ServiceFactory sf = new ServiceFactory();
			return await sf.GetManagementService().ImportWinBizDatabaseAsync(xml, securityUser, importOrders);
		}
	}
}

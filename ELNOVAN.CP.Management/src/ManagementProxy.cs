/*
 * Implements IManagement on the client side by forwarding each call to a WCF channel built from
 * the application's endpoint configuration. The constructor creates that channel once and stores
 * it in a field. Every member then passes its arguments unchanged to the operation of the same
 * name on the channel and returns the result, without caching, validating or changing it.
 * Synchronous members block until the remote call returns, while Task-returning members await the
 * channel's task. Apart from the channel, the class keeps no state, so any per-user context
 * reaches the service only through the arguments, mainly the SecurityUser.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.Common.WinBiz;
using System.ServiceModel;

namespace ELNOVAN.CP.Management.Proxy
{
	/// <summary>
	/// An instance is bound to the endpoint chosen when it was constructed, because nothing later
	/// swaps the channel for another one.
	/// </summary>
	public class ManagementProxy : IManagement
	{
		/// <summary>
		/// Only the constructor assigns this field, so whatever state the channel enters (opened,
		/// faulted, closed) applies to every later call on this instance.
		/// </summary>
		private IManagement service;

		public ManagementProxy()
		{
			// With the "*" configuration name, WCF uses the first endpoint in the client
			// configuration whose contract is IManagement. The application config must therefore
			// define such an endpoint, or constructing the proxy throws.
			var pipeFactory = new ChannelFactory<IManagement>("*");
			// CreateChannel returns a proxy object implementing IManagement, and WCF opens the
			// connection implicitly on the first call. Endpoint or network errors therefore show
			// up in the first forwarded method rather than here.
			service = pipeFactory.CreateChannel();
		}

		public InstallationType GetInstallationType()
		{
			return service.GetInstallationType();
		}

		public bool GetNewInstallation(InstallationType installationType)
		{
			return service.GetNewInstallation(installationType);
		}

		public string GetDatabaseVersion()
		{
			return service.GetDatabaseVersion();
		}

		/// <summary>
		/// These default values apply only when the caller's reference is typed as ManagementProxy;
		/// a call through an IManagement reference uses the interface's defaults. In either case,
		/// the resolved values are all forwarded explicitly.
		/// </summary>
		public int GetMandantCount(SecurityUser securityUser, bool onlyDeleted, string searchPattern, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
		{
			return service.GetMandantCount(securityUser, onlyDeleted, searchPattern, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe);
		}

		/// <summary>
		/// pageSize and pageIndex reach the service without range checks. GetMandantCount is a
		/// separate remote call, so callers pairing the two must pass identical filter arguments,
		/// and data changed between the calls can still make the count and the pages disagree.
		/// </summary>
		public List<Mandant> GetMandants(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
		{
			return service.GetMandants(securityUser, onlyDeleted, searchPattern, pageSize, pageIndex, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe);
		}

		public List<Mandant> GetMandantsByUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			return service.GetMandantsByUserGroup(securityUser, userGroup);
		}

		/// <summary>
		/// Takes the same filter and paging arguments as GetMandants. The proxy adds no logic, so
		/// the service alone determines what the returned int means.
		/// </summary>
		public int GetMandantPageIndex(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
		{
			return service.GetMandantPageIndex(securityUser, onlyDeleted, searchPattern, pageSize, pageIndex, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe);
		}

		public Mandant GetMandant(Guid mandantID, SecurityUser securityUser)
		{
			return service.GetMandant(mandantID, securityUser);
		}

		/// <summary>
		/// Because the method is async and awaits the channel's task, an exception thrown while
		/// starting the call is stored in the returned Task instead of being thrown straight to the
		/// caller. The synchronous members, by contrast, throw immediately.
		/// </summary>
		public async Task<List<ExportBuchungRun>> GetBuchungsExportDatesAsync(SecurityUser securityUser)
		{
			return await service.GetBuchungsExportDatesAsync(securityUser);
		}

		public async Task<Mandant> SaveMandantAsync(Mandant mandant, SecurityUser securityUser)
		{
			return await service.SaveMandantAsync(mandant, securityUser);
		}

		public bool DeleteMandant(Mandant mandant, SecurityUser securityUser)
		{
			return service.DeleteMandant(mandant, securityUser);
		}

		public async Task<bool> RemoveMandantAsync(Mandant mandant, SecurityUser securityUser)
		{
			return await service.RemoveMandantAsync(mandant, securityUser);
		}

		public async Task<bool> SaveMandantSettingsAsync(List<MandantSetting> mandantSettings, SecurityUser securityUser)
		{
			return await service.SaveMandantSettingsAsync(mandantSettings, securityUser);
		}

		/// <summary>
		/// year is nullable and is forwarded as given, null included; any meaning of null is the
		/// service's concern.
		/// </summary>
		public List<MandantSetting> GetMandantSettings(SecurityUser securityUser, int? year)
		{
			return service.GetMandantSettings(securityUser, year);
		}

		public async Task<MandantSetting> GetMandantSettingAsync(SecurityUser securityUser, string key, int? year)
		{
			return await service.GetMandantSettingAsync(securityUser, key, year);
		}

		public Mandant GetDemoMandant(SecurityUser securityUser)
		{
			return service.GetDemoMandant(securityUser);
		}

		/// <summary>
		/// There is no result to inspect, so a failure reaches the caller only as an exception from
		/// the channel.
		/// </summary>
		public void UpdateDemoMandantsManually(SecurityUser securityUser)
		{
			service.UpdateDemoMandantsManually(securityUser);
		}

		public void SendDemoUserReminderEmailsManually(SecurityUser securityUser)
		{
			service.SendDemoUserReminderEmailsManually(securityUser);
		}

		public List<User> GetUsers(SecurityUser securityUser, bool onlyDeleted, Role? role = null, bool showOnlySameMandant = false)
		{
			return service.GetUsers(securityUser, onlyDeleted, role, showOnlySameMandant);
		}

		public List<User> GetUsersByMandant(SecurityUser securityUser, Mandant mandant)
		{
			return service.GetUsersByMandant(securityUser, mandant);
		}

		public List<User> GetUsersByUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			return service.GetUsersByUserGroup(securityUser, userGroup);
		}

		public List<User> GetUsersForUserGroups(SecurityUser securityUser)
		{
			return service.GetUsersForUserGroups(securityUser);
		}

		public User GetUser(Guid userId, SecurityUser securityUser)
		{
			return service.GetUser(userId, securityUser);
		}

		/// <summary>
		/// The user name and password go to the channel exactly as given. Whether they are
		/// protected in transit depends on the binding and security settings of the configured
		/// endpoint.
		/// </summary>
		public SecurityUser Login(string userName, string password)
		{
			return service.Login(userName, password);
		}

		/// <summary>
		/// The SecurityUser is forwarded as received, and this class does not record which step of
		/// the TAN exchange a user has reached. Calling this before TanConfirmationLogin is a
		/// sequence the caller has to keep.
		/// </summary>
		public bool RequestTanConfirmation(SecurityUser user, TanSendingMethod tanSendingMethod)
		{
			return service.RequestTanConfirmation(user, tanSendingMethod);
		}

		public bool TanConfirmationLogin(SecurityUser user, string tan)
		{
			return service.TanConfirmationLogin(user, tan);
		}

		public User SaveUser(User user, SecurityUser securityUser)
		{
			return service.SaveUser(user, securityUser);
		}

		public bool DeactivateUser(User user, SecurityUser securityUser)
		{
			return service.DeactivateUser(user, securityUser);
		}

		public bool HasUserMandantAssociations(User user, SecurityUser securityUser)
		{
			return service.HasUserMandantAssociations(user, securityUser);
		}

		public bool SaveUserSettings(List<UserSetting> userSettings, SecurityUser securityUser)
		{
			return service.SaveUserSettings(userSettings, securityUser);
		}

		/// <summary>
		/// Unlike most members, this one takes only a user ID and no SecurityUser. The proxy adds
		/// nothing, so any check on whose settings may be read happens on the service side.
		/// </summary>
		public List<UserSetting> GetUserSettings(Guid userId)
		{
			return service.GetUserSettings(userId);
		}

		public bool RemoveUser(User user, SecurityUser securityUser)
		{
			return service.RemoveUser(user, securityUser);
		}

		public List<UserGroup> GetUserGroups(SecurityUser securityUser)
		{
			return service.GetUserGroups(securityUser);
		}

		public List<UserGroup> GetBelongingUserGroupsByUser(SecurityUser securityUser, User user)
		{
			return service.GetBelongingUserGroupsByUser(securityUser, user);
		}

		public List<UserGroup> GetBelongingUserGroupsByMandant(SecurityUser securityUser, Mandant mandant)
		{
			return service.GetBelongingUserGroupsByMandant(securityUser, mandant);
		}

		public UserGroup SaveUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			return service.SaveUserGroup(securityUser, userGroup);
		}

		public bool RemoveUserGroup(SecurityUser securityUser, UserGroup userGroup)
		{
			return service.RemoveUserGroup(securityUser, userGroup);
		}

		public async Task<List<Feature>> GetFeaturesAsync(SecurityUser securityUser)
		{
			return await service.GetFeaturesAsync(securityUser);
		}

		public async Task<List<AppsUsage>> GetAppsUsagesAsync(Guid officeId, SecurityUser securityUser)
		{
			return await service.GetAppsUsagesAsync(officeId, securityUser);
		}

		public Office GetOffice(Guid officeId, SecurityUser securityUser)
		{
			return service.GetOffice(officeId, securityUser);
		}

		/// <summary>
		/// Takes no SecurityUser, so the request carries no caller context from this class.
		/// </summary>
		public List<Office> GetOffices()
		{
			return service.GetOffices();
		}

		public List<Office> GetOfficesSelective(SecurityUser securityUser)
		{
			return service.GetOfficesSelective(securityUser);
		}

		public Office SaveOffice(Office office, SecurityUser securityUser)
		{
			return service.SaveOffice(office, securityUser);
		}

		public bool RemoveOffice(Office office, SecurityUser securityUser)
		{
			return service.RemoveOffice(office, securityUser);
		}

		public bool HasOfficeMandantAssociations(Office office, SecurityUser securityUser)
		{
			return service.HasOfficeMandantAssociations(office, securityUser);
		}

		public bool HasOfficeUserAssociations(Office office, SecurityUser securityUser)
		{
			return service.HasOfficeUserAssociations(office, securityUser);
		}

		/// <summary>
		/// Returns a plain Task, so awaiting it only signals completion or surfaces an exception
		/// raised on the channel.
		/// </summary>
		public async Task IncrementAppsUsageAsync(SecurityUser securityUser, Mandant mandant, AppIdentification appUsageIdentification)
		{
			await service.IncrementAppsUsageAsync(securityUser, mandant, appUsageIdentification);
		}

		public async Task<InventarDataResult> HasInventarDataAsync(SecurityUser securityUser)
		{
			return await service.HasInventarDataAsync(securityUser);
		}

		public async Task<BookingBankingDataResult> HasBookingBankingDataAsync(SecurityUser securityUser, Guid mandantId)
		{
			return await service.HasBookingBankingDataAsync(securityUser, mandantId);
		}

		public async Task<List<TransitoryPostingsTemplate>> GetAllTransitoryPostingTemplatesAsync(SecurityUser securityUser)
		{
			return await service.GetAllTransitoryPostingTemplatesAsync(securityUser);
		}

		public async Task<TransitoryPostingsTemplate> SaveTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate)
		{
			return await service.SaveTransitoryPostingsTemplateAsync(securityUser, transitoryPostingsTemplate);
		}

		public async Task<TransitoryPostingsTemplate> SetDefaultTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate)
		{
			return await service.SetDefaultTransitoryPostingsTemplateAsync(securityUser, transitoryPostingsTemplate);
		}

		public async Task<bool> DeleteTransitoryPostingsTemplateAsync(SecurityUser securityUser, TransitoryPostingsTemplate transitoryPostingsTemplate)
		{
			return await service.DeleteTransitoryPostingsTemplateAsync(securityUser, transitoryPostingsTemplate);
		}

		public async Task<UserAlarm> SaveUserAlarmAsync(SecurityUser securityUser, UserAlarm userAlarm)
		{
			return await service.SaveUserAlarmAsync(securityUser, userAlarm);
		}

		public async Task<List<UserAlarm>> GetUserAlarmsAsync(SecurityUser securityUser, bool onlyActiveAlarms = true)
		{
			return await service.GetUserAlarmsAsync(securityUser, onlyActiveAlarms);
		}

		public async Task<bool> DeleteUserAlarmAsync(SecurityUser securityUser, UserAlarm userAlarm)
		{
			return await service.DeleteUserAlarmAsync(securityUser, userAlarm);
		}

		public async Task<List<UserAlarm>> GetUserAlarmsByClientUserAsync(SecurityUser securityUser)
		{
			return await service.GetUserAlarmsByClientUserAsync(securityUser);
		}

		public async Task<UserAlarmUser> SaveUserAlarmSeenOn(SecurityUser securityUser, UserAlarm userAlarm)
		{
			return await service.SaveUserAlarmSeenOn(securityUser, userAlarm);
		}

        /// <summary>
        /// All eight arguments are passed on in parameter order; from and to may be null and are
        /// forwarded as null. The resulting string is returned exactly as the service produced it.
        /// </summary>
        public string ExportJournal4WinBiz9(SecurityUser securityUser, bool isMwstUnterstellt, bool exportJaurnal, bool exportInventar, bool exportWiederholung, DateTime exportDatum, DateTime? from, DateTime? to)
        {
            return service.ExportJournal4WinBiz9(securityUser, isMwstUnterstellt, exportJaurnal, exportInventar, exportWiederholung, exportDatum, from, to);
        }
        public string ExportSerieRemoveDates(SecurityUser securityUser, DateTime exportDatum)
        {
            return service.ExportSerieRemoveDates(securityUser, exportDatum);
        }
        public string ExportSerieRemoveAccountEntries(SecurityUser securityUser, DateTime exportDatum)
        {
            return service.ExportSerieRemoveAccountEntries(securityUser, exportDatum);
        }

		public async Task<WinBizDataPoolResult> SendWinBizDataToDataPoolAsync(SecurityUser securityUser, WinBizDataPoolEntity winBizEntity)
		{
			return await service.SendWinBizDataToDataPoolAsync(securityUser, winBizEntity);
		}

		public async Task<string> BackupMandantAsync(SecurityUser securityUser)
		{
			return await service.BackupMandantAsync(securityUser);
		}

		public async Task<string> RestoreMandantAsync(string backup, SecurityUser securityUser)
		{
			return await service.RestoreMandantAsync(backup, securityUser);
		}

		/// <summary>
		/// Each copy flag defaults to true in this signature, so a caller typed as ManagementProxy
		/// that omits them passes true for all four. Through an IManagement reference, the
		/// interface's defaults apply instead.
		/// </summary>
		public async Task<bool> CopyMandantAsync(SecurityUser securityUser, int newMandantNumber, string mandantDescription, bool copyBasics = true, bool copyBanking = true, bool copyBooking = true, bool copyFarmdata = true)
		{
			return await service.CopyMandantAsync(securityUser, newMandantNumber, mandantDescription, copyBasics, copyBanking, copyBooking, copyFarmdata);
		}

		public async Task<bool> IsNewMandantNumberAsync(SecurityUser securityUser, int mandantNumber)
		{
			return await service.IsNewMandantNumberAsync(securityUser, mandantNumber);
		}

		public List<TreuhandstelleAppsUsageDataItem> GetTreuhandstelleAppsUsageDataItems(SecurityUser securityUser, DateTime keyDate)
		{
			return service.GetTreuhandstelleAppsUsageDataItems(securityUser, keyDate);
		}

		/// <summary>
		/// The request carries no arguments, so the service decides whose settings come back.
		/// </summary>
		public async Task<List<UserSetting>> GetCurrentUserSettingsAsync()
		{
			return await service.GetCurrentUserSettingsAsync();
		}

		public async Task<FarmdataDocumentNumber> GetFarmdataDocumentNumberAsync(SecurityUser securityUser)
		{
			return await service.GetFarmdataDocumentNumberAsync(securityUser);
		}

		public async Task<FarmdataDocumentNumber> SaveFarmdataDocumentNumberAsync(SecurityUser securityUser, FarmdataDocumentNumber farmdataDocumentNumber)
		{
			return await service.SaveFarmdataDocumentNumberAsync(securityUser, farmdataDocumentNumber);
		}

		/// <summary>
		/// The xml string is sent whole in a single message, so any size limit comes from the
		/// configured binding's settings, not from this method.
		/// </summary>
		public async Task<string> ImportMandantFromCashAsync(string xml, SecurityUser securityUser)
		{
			return await service.ImportMandantFromCashAsync(xml, securityUser);
		}

		/// <summary>
		/// importOrders is forwarded as an int without checks, and any size limit on xml again
		/// depends on the binding, not on this method.
		/// </summary>
		public async Task<string> ImportWinBizDatabaseAsync(string xml, SecurityUser securityUser, int importOrders)
		{
			return await service.ImportWinBizDatabaseAsync(xml, securityUser, importOrders);
		}
	}
}

/*
 * Data access for users and their settings. Each public method opens its own ELNOVANDbContext,
 * runs its queries or saves, and disposes the context before returning, so returned User entities
 * are detached. Login, GetUser, GetUserAsync and GetUsers copy the stored language setting onto
 * each returned user's Sprache property. CreateUser and UpdateUser first capture the user's group
 * IDs and empty UserGroups, then save the user, then rebuild the group links in a second context
 * through SaveUserGroupAssociations. Settings are identified by the pair of user ID and key.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

using ELNOVAN.Common;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.DAL.Management
{
    public class UserManagement
    {
        #region Log4Net

        /// <summary>
        /// Logger named after the declaring type; only SaveUserGroupAssociations writes to it, just
        /// before it rethrows.
        /// </summary>
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion //Log4Net

        #region public methods

        /// <summary>
        /// Returns null when no undeleted user matches both name and password; otherwise builds a
        /// SecurityUser carrying the current mandant ID (Guid.Empty when none) and the current year
        /// (0 when none). More than one match makes SingleOrDefault throw.
        /// </summary>
        public SecurityUser Login(string userName, string password)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                //new entity object every time, because if login is wrong, then we cannot just redo the query, otherwise we would need the entity object to search while app is running.
                User dbUser = ctx.Users.Where(u => u.UserName == userName && u.Password == password && u.DeleteTS == null).Include(u => u.UserSettings).Include(u => u.UserGroups).SingleOrDefault();

                if (dbUser == null) { return null; } //Username or Password not correct

                UserSetting currentMandantSetting = dbUser.UserSettings.ToList().Find(u => u.Key == UserSettingStrings.CurrentMandant);
                Mandant currentMandant = null;

                if (currentMandantSetting != null && currentMandantSetting.Value != null)
                {
                    // Guid.Parse throws FormatException if the stored value is not a GUID string.
                    Guid mandantId = Guid.Parse(currentMandantSetting.Value);
                    // Succeeds only if the mandant exists and still lists this user among its
                    // users, so a mandant the user has lost access to yields null.
                    currentMandant = ctx.Mandants.Where(m => m.MandantID == mandantId).Where(m => m.Users.Any(u => u.UserID == dbUser.UserID)).FirstOrDefault();

                    if (currentMandant == null)
                    {
                        // The stale value is cleared and saved so that later logins start without
                        // it; nulling the local variable makes the SecurityUser below receive
                        // Guid.Empty.
                        currentMandantSetting.Value = null;
                        ctx.SaveChanges();
                        currentMandantSetting = null;
                    }
                }

                // Read by its own query rather than from the included UserSettings; the value goes
                // only onto the returned entity, since no SaveChanges follows.
                UserSetting languageSetting = ctx.UserSettings.Where(m => m.Key == UserSettingStrings.Language && m.UserID == dbUser.UserID).FirstOrDefault();
                if (languageSetting != null)
                {
                    dbUser.Sprache = languageSetting.Value;
                }

                // Int32.Parse below throws if this setting exists but its value is null or not
                // numeric.
                UserSetting currentYearSetting = dbUser.UserSettings.ToList().Find(u => u.Key == UserSettingStrings.CurrentYear);

                // CurrentMandantReplicable stays false whenever no valid mandant was found, for
                // example after the reset above.
                return new SecurityUser(dbUser, currentMandantSetting != null && currentMandantSetting.Value != null ? Guid.Parse(currentMandantSetting.Value) : Guid.Empty, currentYearSetting != null ? Int32.Parse(currentYearSetting.Value) : 0)
                {
                    CurrentMandantReplicable = currentMandant != null ? currentMandant.Replicable : false
                };
            }
        }

        /// <summary>
        /// Unlike Login, this lookup does not exclude soft-deleted users; it returns null only when
        /// no row has the ID.
        /// </summary>
        public User GetUser(Guid userID)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                User dbUser = ctx.Users.Where(u => u.UserID == userID).SingleOrDefault();

                if (dbUser == null) { return null; }
                UserSetting languageSetting = ctx.UserSettings.Where(m => m.Key == UserSettingStrings.Language && m.UserID == dbUser.UserID).FirstOrDefault();
                if (languageSetting != null)
                {
                    dbUser.Sprache = languageSetting.Value;
                }
                return dbUser;
            }
        }

        /// <summary>
        /// Asynchronous counterpart of GetUser with the same lookup and language copy; the context
        /// stays open until both awaited queries have finished.
        /// </summary>
        public async Task<User> GetUserAsync(Guid userID)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                User dbUser = await ctx.Users.Where(u => u.UserID == userID).SingleOrDefaultAsync();

                if (dbUser == null) { return null; }
                UserSetting languageSetting = await ctx.UserSettings.Where(m => m.Key == UserSettingStrings.Language && m.UserID == dbUser.UserID).FirstOrDefaultAsync();
                if (languageSetting != null)
                {
                    dbUser.Sprache = languageSetting.Value;
                }
                return dbUser;
            }
        }

        /// <summary>
        /// Keeps users with no DeleteUser value that are linked to the given mandant; only
        /// mandant.MandantID is read.
        /// </summary>
        public List<User> GetUsersByMandant(Mandant mandant)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.Users.Where(u => u.DeleteUser == null && u.Mandants.Any(m => m.MandantID == mandant.MandantID)).ToList();
            }
        }

        /// <summary>
        /// Keeps users with no DeleteUser value that belong to the given group; only
        /// userGroup.UserGroupId is read.
        /// </summary>
        public List<User> GetUsersByUserGroup(UserGroup userGroup)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.Users.Where(u => u.DeleteUser == null && u.UserGroups.Any(ug => ug.UserGroupId == userGroup.UserGroupId)).ToList();
            }
        }

        /// <summary>
        /// Undeleted users of the caller's office whose RolesMember is greater than 1.
        /// </summary>
        public List<User> GetUsersForUserGroups(SecurityUser securityUser)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.Users.Where(u => u.DeleteUser == null && u.OfficeID == securityUser.OfficeID && u.RolesMember > 1).ToList();
            }
        }

        /// <summary>
        /// Group IDs are captured and the collection emptied before Add, because Add would
        /// otherwise also mark the attached group objects as new rows; the links are written
        /// afterwards in a separate context once the user row exists.
        /// </summary>
        public User CreateUser(User user)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                List<Guid> userGroupIds = GetUserGroupIds(user);

                user.UserGroups.Clear();

                ctx.Users.Add(user);

                ctx.SaveChanges();

                SaveUserGroupAssociations(user, userGroupIds);

                return user;
            }
        }

        /// <summary>
        /// Attaches the passed user and marks it Modified, so each of its columns is overwritten
        /// from the passed object on save.
        /// </summary>
        public void UpdateDemoUser(User user)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                ctx.Users.Attach(user);
                ctx.Entry(user).State = System.Data.Entity.EntityState.Modified;
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the caller's own user record only if it is flagged as a demo user; otherwise
        /// null.
        /// </summary>
        public User GetDemoUser(SecurityUser securityUser)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.Users.FirstOrDefault(u => u.UserID == securityUser.UserID && u.IsDemoUser == true);
            }
        }

        /// <summary>
        /// Undeleted demo users created strictly before maxCreationDate.
        /// </summary>
        public List<User> GetAllDemoUserByCreationDate(DateTime maxCreationDate)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.Users.Where(u => u.IsDemoUser == true && u.CreateTS < maxCreationDate && u.DeleteTS == null).ToList();
            }
        }

        /// <summary>
        /// Same filter as above, but also drops users whose reminder flag is true; a null flag
        /// counts as not yet reminded.
        /// </summary>
        public List<User> GetAllDemoUserRemindersByCreationDate(DateTime maxCreationDate)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.Users.Where(u => u.IsDemoUser == true && u.CreateTS < maxCreationDate && u.HasSentReminderEmailToDemoUser != true && u.DeleteTS == null).ToList();
            }
        }

        public User UpdateUser(User user)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                var userGroupIds = GetUserGroupIds(user);

                user.UserGroups.Clear();

                foreach (var setting in user.UserSettings)
                {
                    // An empty ID marks a setting that has no row yet; it gets a fresh GUID and is
                    // inserted as a new row.
                    if (setting.UserSettingID == Guid.Empty)
                    {
                        setting.UserSettingID = Guid.NewGuid();
                        ctx.UserSettings.Add(setting);
                    }
                }

                // Attaching after UserGroups was cleared keeps the group entities out of this
                // context; the user row is then saved as fully modified.
                ctx.Users.Attach(user);
                ctx.Entry(user).State = System.Data.Entity.EntityState.Modified;

                ctx.SaveChanges();

                SaveUserGroupAssociations(user, userGroupIds);

                return user;
            }
        }


        /// <summary>
        /// Settings are deleted first, in their own context; then the user is reloaded through
        /// GetUser and removed as a row.
        /// </summary>
        public void DeleteUser(User user)
        {
            DeleteUserSettings(user);

            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // GetUser returns an entity from its own already disposed context, so it is
                // attached here before Remove; an unknown ID gives null, and Attach then throws.
                User dbUser = GetUser(user.UserID);
                ctx.Users.Attach(dbUser);
                ctx.Users.Remove(dbUser);
                ctx.Entry(dbUser).State = System.Data.Entity.EntityState.Deleted;
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Loads every setting row of the user and marks each one deleted; when there are none,
        /// SaveChanges has nothing to write.
        /// </summary>
        public void DeleteUserSettings(User user)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                var q = from u in ctx.UserSettings where u.UserID == user.UserID select u;
                if (q != null)
                {
                    foreach (UserSetting settings in q)
                    {
                        ctx.UserSettings.Remove(settings);
                        ctx.Entry(settings).State = EntityState.Deleted;
                    }
                }
                ctx.SaveChanges();
            }
        }

        public bool CheckExistUserNameNotCurrent(Guid userID, string userName)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // True when no user with a different ID already has this name, for example when
                // the only holder of the name is the user being edited. DeleteTS is not checked,
                // so deleted users also count.
                return ctx.Users.Where(user => user.UserName == userName && user.UserID != userID).ToList().Count == 0;
            }
        }

        /// <summary>
        /// True only if exactly one user has the ID and that user is linked to at least one
        /// mandant; an unknown ID gives false.
        /// </summary>
        public bool HasUserMandantAssociations(Guid userID)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                List<User> userList = ctx.Users.Where(user => user.UserID == userID).Include(u => u.Mandants).ToList();
                if (userList.Count == 1)
                {
                    return userList[0].Mandants.Count > 0;
                }
            }
            return false;
        }

        public List<User> GetOfficeAdmins(Guid officeID)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // Undeleted users of the office whose RolesMember equals the Admin role value
                // exactly.
                return ctx.Users.Where(u => u.RolesMember == (int)Role.Admin && u.DeleteTS == null && u.OfficeID == officeID).ToList();
            }
        }

        /// <summary>
        /// Gets the users.
        /// </summary>
        /// <param name="officeID">The logged in user's office ID.</param>
        /// <param name="userID">The current user ID.</param>
        /// <param name="mandantID">The mandant ID.</param>
        /// <param name="onlyDeleted">if set to <c>true</c> [only deleted].</param>
        /// <param name="securityUserID">The logged in user ID.</param>
        /// <param name="showOnlySameMandants">if set to <c>true</c> [show only same mandants] of the logged in user.</param>
        /// <param name="inRoles">The in roles allowed to see. If set to null all are allowed to see</param>
        /// <returns>see description</returns>
        public List<User> GetUsers(Guid? officeID, Guid? userID, Guid? mandantID, bool? onlyDeleted, Guid? securityUserID, bool showOnlySameMandants, params Role[] inRoles)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                var users = new List<User>();
                var usersExt = new List<User>();

                // With showOnlySameMandants and a caller ID, raw SQL returns the users that share
                // at least one mandant with the caller, excluding the caller; officeID and userID
                // are ignored in that branch.
                if (showOnlySameMandants && securityUserID.HasValue)
                {
                    // The caller ID is bound once as @p0 and used twice. The deleted filter is
                    // appended as fixed text: true gives deleted users only, false undeleted only,
                    // null both.
                    var sql = @"SELECT DISTINCT u.* from [User] u " +
                              @" JOIN MandantUser mu on mu.UserID = u.UserID " +
                              @" WHERE mu.MandantID IN (select MandantID from MandantUser [mu2] where mu2.UserID = @p0) " +
                              @" AND u.UserID <> @p0 " +
                                   (onlyDeleted.HasValue ? (onlyDeleted.Value ? " AND u.DeleteTS is not null" : " AND u.DeleteTS is null ") : string.Empty) +
                              @" ORDER BY u.UserName ";

                    usersExt = ctx.Database.SqlQuery<User>(sql, securityUserID.Value).ToList();
                }
                else
                {
                    // Each null argument switches its condition off; for example, officeID null,
                    // userID null and onlyDeleted false return all undeleted users of every
                    // office, ordered by name.
                    usersExt = ctx.Users.Where(u => officeID == null || u.OfficeID == officeID).
                                   Where(u => userID == null || u.UserID == userID).
                                   Where(u => onlyDeleted == null || (!onlyDeleted.Value && u.DeleteTS == null) || (onlyDeleted.Value && u.DeleteTS != null)).OrderBy(u => u.UserName).ToList();
                }

                //Ausschliessen, die der User (inRoles) nicht bearbeiten darf
                foreach (var user in usersExt)
                {
                    if (RoleCheck.Access(user.RolesMember, inRoles))
                    {
                        users.Add(user);
                    }
                }

                // One query per remaining user loads its language into Sprache; the list keeps the
                // user-name order from whichever branch ran.
                foreach (var user in users)
                {
                    var setting = ctx.UserSettings.Where(m => m.Key == UserSettingStrings.Language && m.UserID == user.UserID).FirstOrDefault();
                    if (setting != null)
                    {
                        user.Sprache = setting.Value;
                    }
                }
                return users;
            }
        }
        #endregion //public methods

        #region user/usergroup assosiations

        /// <summary>
        /// Save user settings
        /// </summary>
        /// <param name="userSettings"></param>
        public void SaveUserSettings(List<UserSetting> userSettings)
        {
            // Upserts by key and user ID: an existing row only gets its Value replaced, otherwise
            // the passed object gets a new ID and is inserted. All changes go out in one
            // SaveChanges. Two list entries with the same key both miss the database lookup, so
            // both are inserted.
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                foreach (var userSetting in userSettings)
                {
                    var dbEntity = ctx.UserSettings.Where(u => u.Key == userSetting.Key && u.UserID == userSetting.UserID).FirstOrDefault();
                    if (dbEntity != null)
                    {
                        dbEntity.Value = userSetting.Value;
                    }
                    else
                    {
                        userSetting.UserSettingID = Guid.NewGuid();
                        ctx.UserSettings.Add(userSetting);
                    }
                }
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// All settings of the user; they are detached once the context is disposed.
        /// </summary>
        public List<UserSetting> GetUserSettings(Guid userId)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.UserSettings.Where(u => u.UserID == userId).ToList();
            }
        }

        /// <summary>
        /// Copies the IDs of the groups currently in UserGroups so that the callers can clear the
        /// collection before saving.
        /// </summary>
        List<Guid> GetUserGroupIds(User user)
        {
            List<Guid> userGroupIds = new List<Guid>();

            user.UserGroups.ToList().ForEach(u => userGroupIds.Add(u.UserGroupId));

            return userGroupIds;
        }

        /// <summary>
        /// Runs in its own context after the user row has been saved. It reloads the user with its
        /// groups and replaces the whole set with the groups whose IDs are listed. IDs with no
        /// matching group are skipped, and an empty list removes every link.
        /// </summary>
        void SaveUserGroupAssociations(User user, List<Guid> userGroupIds)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                try
                {
                    // Single throws if the user row is missing; the catch below logs that and
                    // rethrows.
                    var dbUser = ctx.Users.Include("UserGroups").Single(m => m.UserID == user.UserID);

                    ctx.Entry(dbUser).State = EntityState.Modified;

                    var usergroups = ctx.UserGroups.Where(r => userGroupIds.Contains(r.UserGroupId)).ToList();

                    dbUser.UserGroups.Clear();

                    foreach (var group in usergroups)
                    {
                        dbUser.UserGroups.Add(group);
                    }
                    ctx.SaveChanges();
                }
                catch (Exception exception)
                {
                    Log.ErrorFormat("Exception occured while SaveUserGroupAssociations. Exception Message={0},\nStackTrace:\n{1}.", exception.Message, exception.StackTrace);
                    throw exception;
                }
            }
        }


        #endregion //user/usergroup assosiations
    }
}

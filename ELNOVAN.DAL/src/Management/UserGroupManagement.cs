using ELNOVAN.Common.Management;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;

namespace ELNOVAN.DAL.Management
{
    public class UserGroupManagement
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public List<UserGroup> GetUserGroupsByUser(User user)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                return dbContext.UserGroups.Where(ug => ug.DeleteUser == null && ug.Users.Any(u => u.UserID == user.UserID)).ToList();
            }
        }

        public List<UserGroup> GetUserGroupsByMandant(Mandant mandant)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                return dbContext.UserGroups.Where(ug => ug.DeleteUser == null && ug.Mandants.Any(m => m.MandantID == mandant.MandantID)).ToList();
            }
        }

        public List<UserGroup> GetUserGroupsByOffice(Guid officeId)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                return dbContext.UserGroups.Include(u => u.Users).Include(u => u.Mandants).Where(u => u.DeleteUser == null && u.OfficeId == officeId).ToList();
            }
        }

        public UserGroup CreateUserGroup(UserGroup userGroup)
        {
            // save user relations later
            List<Guid> userIds = GetUserIds(userGroup);

            // save mandant relations later
            List<Guid> mandantIds = GetMandantIds(userGroup);

            // remove users
            userGroup.Users.Clear();

            // remove mandants
            userGroup.Mandants.Clear();

            using (var dbContext = new ELNOVANDbContext())
            {
                dbContext.UserGroups.Add(userGroup);
                dbContext.SaveChanges();
            }

            SaveUserAssociations(userGroup, userIds);
            SaveMandantAssociations(userGroup, mandantIds);

            return userGroup;
        }

        public UserGroup UpdateUserGroup(UserGroup userGroup)
        {
            // save user relations later
            List<Guid> userIds = GetUserIds(userGroup);

            // save mandant relations later
            List<Guid> mandantIds = GetMandantIds(userGroup);

            // remove users
            userGroup.Users.Clear();

            // remove mandants
            userGroup.Mandants.Clear();

            using (var dbContext = new ELNOVANDbContext())
            {
                dbContext.UserGroups.Attach(userGroup);
                dbContext.Entry(userGroup).State = EntityState.Modified;
                dbContext.SaveChanges();
            }

            SaveUserAssociations(userGroup, userIds);
            SaveMandantAssociations(userGroup, mandantIds);

            return userGroup;
        }

        public void RemoveUserGroup(UserGroup userGroup)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                dbContext.UserGroups.Attach(userGroup);
                dbContext.UserGroups.Remove(userGroup);
                dbContext.SaveChanges();
            }
        }

        private List<Guid> GetUserIds(UserGroup userGroup)
        {
            List<Guid> userIds = new List<Guid>();
            userGroup.Users.ToList().ForEach(u => userIds.Add(u.UserID));
            return userIds;
        }

        private List<Guid> GetMandantIds(UserGroup userGroup)
        {
            List<Guid> mandantIds = new List<Guid>();
            userGroup.Mandants.ToList().ForEach(u => mandantIds.Add(u.MandantID));
            return mandantIds;
        }

        private void SaveUserAssociations(UserGroup userGroup, List<Guid> userIds)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                try
                {
                    UserGroup userGroupEf = dbContext.UserGroups.Include(u => u.Users).Single(m => m.UserGroupId == userGroup.UserGroupId);
                    dbContext.Entry(userGroupEf).State = EntityState.Modified;

                    var userList = dbContext.Users.Where(r => userIds.Contains(r.UserID)).ToList();
                    userGroupEf.Users.Clear();
                    foreach (var user in userList)
                    {
                        userGroupEf.Users.Add(user);
                    }

                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveUserAssociations. Exception Message={0},\nStackTrace:\n{1}.",
                                    ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }

        private void SaveMandantAssociations(UserGroup userGroup, List<Guid> mandantIds)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                try
                {
                    UserGroup userGroupEf = dbContext.UserGroups.Include(u => u.Mandants).Single(m => m.UserGroupId == userGroup.UserGroupId);
                    dbContext.Entry(userGroupEf).State = EntityState.Modified;

                    var mandantList = dbContext.Mandants.Where(r => mandantIds.Contains(r.MandantID)).ToList();
                    userGroupEf.Mandants.Clear();
                    foreach (var mandant in mandantList)
                    {
                        userGroupEf.Mandants.Add(mandant);
                    }

                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveMandantAssociations. Exception Message={0},\nStackTrace:\n{1}.",
                                    ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }
    }
}

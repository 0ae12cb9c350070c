using System;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;

namespace ELNOVAN.UI.Shell.Tests
{
    /// <summary>
    /// The application server: the login gets the user, client and office the test puts in; the TAN
    /// "123456" is the right one, and the user saved with it is kept.
    /// </summary>
    public class FakeManagement : CP.Management.Management, IManagement
    {
        /// <summary>
        /// Static, so a test can set or read them whichever instance the code under test uses.
        /// </summary>
        public static User StoredUser;
        public static User SavedUser;

        public SecurityUser User { get; set; }
        public Mandant Mandant { get; set; }
        public Office Office { get; set; }

        public new SecurityUser Login(string userName, string password)
        {
            return userName == "muster" && password == "geheim" ? User : null;
        }

        /// <summary>
        /// Mandant and Office must be set before these lookups; any other id gives null.
        /// </summary>
        public new Mandant GetMandant(Guid mandantID, SecurityUser securityUser)
        {
            return mandantID == Mandant.MandantID ? Mandant : null;
        }

        public new Office GetOffice(Guid officeId, SecurityUser securityUser)
        {
            return officeId == Office.OfficeID ? Office : null;
        }

        public new bool TanConfirmationLogin(SecurityUser user, string tan)
        {
            return tan == "123456";
        }

        public new User GetUser(Guid userId, SecurityUser securityUser)
        {
            return StoredUser;
        }

        public new User SaveUser(User user, SecurityUser securityUser)
        {
            SavedUser = user;
            return user;
        }
    }

    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        /// <summary>
        /// Returns 42 whatever the client or flag, the count the login test expects.
        /// </summary>
        public new long CountNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            return 42;
        }
    }
}

using System;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;

namespace ELNOVAN.UI.Shell.Tests
{
    /// <summary>
    /// The application server as the login reaches it: the user, client and office the test puts in.
    /// </summary>
    public class FakeManagement : CP.Management.Management, IManagement
    {
        public SecurityUser User { get; set; }
        public Mandant Mandant { get; set; }
        public Office Office { get; set; }

        public new SecurityUser Login(string userName, string password)
        {
            return userName == "muster" && password == "geheim" ? User : null;
        }

        public new Mandant GetMandant(Guid mandantID, SecurityUser securityUser)
        {
            return mandantID == Mandant.MandantID ? Mandant : null;
        }

        public new Office GetOffice(Guid officeId, SecurityUser securityUser)
        {
            return officeId == Office.OfficeID ? Office : null;
        }
    }

    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        public new long CountNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            return 42;
        }
    }
}

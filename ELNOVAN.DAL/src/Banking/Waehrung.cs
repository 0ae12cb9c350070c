/*
 * Loads currency rows through a short-lived context, with soft-deleted entries skipped.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using ELNOVAN.DAL.Accounting;
using log4net;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;

namespace ELNOVAN.DAL.Banking
{
    public class Waehrung
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //Methods
        public List<Common.Banking.Waehrung> GetAllWaehrung(SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                // No mandant filter: the securityUser argument is not used, so every caller gets
                // the same list.
                return context.Waehrungs.Where(s =>s.DeleteTS == null).ToList();
            }
        }
    }
}

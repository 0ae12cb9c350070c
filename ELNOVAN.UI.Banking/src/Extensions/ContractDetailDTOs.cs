/*
 * Extension checks on a contract's session list. HasSession treats a null contract or null
 * Sessions as unsupported, and both support checks ask for the Account_list session type.
 */
using System.Linq;

using ELNOVAN.Common.NovaPrivateService;

namespace ELNOVAN.UI.Banking.Extensions
{
  internal static class ContractDetailDTOs
  {
    public static bool HasSession(this ContractDetailDTO c, SessionTypeDTO t)
    {
      if (c == null)
      {
        return false;
      }

      if (c.Sessions == null)
      {
        return false;
      }

      return c.Sessions.Any(s => s.Type == t);
    }

    public static bool AccountListSupported(this ContractDetailDTO c)
    {
      return c.HasSession(SessionTypeDTO.Account_list);
    }

    public static bool LoginCheckSupported(this ContractDetailDTO c)
    {
      return c.HasSession(SessionTypeDTO.Account_list);
    }
  }
}

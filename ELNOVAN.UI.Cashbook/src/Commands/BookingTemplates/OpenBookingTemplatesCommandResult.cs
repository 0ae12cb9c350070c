/*
 * Holds the template list fetched while opening the templates view.
 */
using ELNOVAN.Common;
using System.Collections.Generic;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  internal class OpenBookingTemplatesCommandResult
  {
    public List<BuchungVorlage> BookingTemplates { get; set; }
  }
}

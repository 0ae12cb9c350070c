/*
 * Carries the saved template and the reloaded template list to completion handling.
 */
using ELNOVAN.Common;
using System.Collections.Generic;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  internal class SaveBookingTemplateCommandResult
  {
    public BuchungVorlage BookingTemplate { get; set; }
    public List<BuchungVorlage> BookingTemplates { get; set; }
  }
}

using ELNOVAN.Common;
using System.Collections.Generic;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  /// <summary>
  /// This object carries the outcome from the import worker thread to the completed handler.
  /// </summary>
  internal class ImportCommandResult
  {
    /// <summary>
    /// Return TRUE only if the import was successful.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// List of All Imported Booking Template.
    /// </summary>
    public List<BuchungVorlage> BookingTemplates { get; set; }

    /// <summary>
    /// Error message.
    /// </summary>
    public string ErrorMessage { get; set; }
  }
}

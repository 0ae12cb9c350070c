/*
 * Carries the delete outcome from the background step to completion handling.
 */
namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  internal class DeleteBookingTemplateCommandResult
  {
    public bool SuccessfulDeleted { get; set; }
  }
}

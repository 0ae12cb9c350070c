/*
 * Names the controlling views; None means no view is selected.
 */
namespace ELNOVAN.UI.Controlling.ViewModels
{
    public enum ControllingViewType
    {
        None,
        CollectiveCorrections,
        BookingTemplates,
    }
}

/*
 * Picks active or deactivated mandants for the overview list; None is the default.
 */
namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    public enum MandantOverviewListViewType
    {
        None,
        ActiveMandants,
        DeactivatedMandants
    }
}

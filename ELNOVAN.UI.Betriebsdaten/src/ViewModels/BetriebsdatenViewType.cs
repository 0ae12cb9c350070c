/*
 * Names the farm data screens that SwitchBetriebsdatenViewCommand switches to, for example the
 * animal inventory overview after a save.
 */
namespace ELNOVAN.UI.Betriebsdaten.ViewModels
{
    public enum BetriebsdatenViewType
    {
        /// <summary>
        /// None is the value 0, the default of an unset field of this type.
        /// </summary>
        None,
        DemandsOverview,
        DemandsCreate,
        DemandsEdit,
        AnimalInventoryOverview,
        AnimalInventoryCreate,
        AnimalInventoryEdit,
        StockInventoryOverview,
        StockInventoryCreate,
        StockInventoryEdit,
        GeneralInformation,
        PlotOverview,
        PlotCreate,
        PlotEdit,
        LandUse,
        DivisorOverview,
        DivisorCreate,
        DivisorEdit,
        DeliveryOverview,
        DeliveryCreate,
        DeliveryEdit,
        PrintInventoryListSelectData,
        PrintCollectionListSelectData,
        PrintInventoryShowData,
        PrintBetriebsdatenShowInfo,
        NeedsToImportFromPreviousYear,

    }
}

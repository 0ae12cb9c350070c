/*
 * Members common to the inventory overview view models: their ledger account, the main farm data
 * view model and their inventory class.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Common;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Common.Cache;
using log4net;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Betriebsdaten.Model;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Common
{
    /// <summary>
    /// Viewmodel of the common overview part of each inventory
    /// </summary>
    public interface IInventoryOverviewViewModel
    {
        ELNOVAN.Common.Sachkonto Account { get; }
        BetriebsdatenViewModel BetriebsdatenViewModel { get; }
        /// <summary>
        /// Stored as an int, like Inventar.InventarKlasse, which save commands fill from the
        /// InventoryClass enum.
        /// </summary>
        int InventarKlasse { get; }
    }
}

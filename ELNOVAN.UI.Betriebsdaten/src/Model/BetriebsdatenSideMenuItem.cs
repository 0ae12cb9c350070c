using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Betriebsdaten.Model
{
    #region usings

    using System;

    #endregion

    /// <summary>
    ///     Betriebsdaten SideMenuItem with <see cref="BetriebsdatenViewType"/>
    /// </summary>
    public class BetriebsdatenSideMenuItem : SideMenuItemBase
    {
        private BetriebsdatenViewType betriebsdatenViewType;
        private InventoryType inventoryType;

        /// <summary>
        /// previewAction may be null, and the inventory type defaults to None.
        /// </summary>
        public BetriebsdatenSideMenuItem(BetriebsdatenViewModel betriebsdatenViewModel, string name, BetriebsdatenViewType betriebsdatenViewType = BetriebsdatenViewType.None, 
            Action previewAction = null, InventoryType inventoryTypeInitial = InventoryType.None) : base(name, false)
        {
            // Both properties are assigned before OpenSideMenuCommand receives this instance, so
            // they are already set when the command is built.
            BetriebsdatenViewType = betriebsdatenViewType;
            InventoryType = inventoryTypeInitial;
            Action = new OpenSideMenuCommand(betriebsdatenViewModel, this, betriebsdatenViewType, previewAction);
        }

        /// <summary>
        ///     Gets or sets the type of the list.
        /// </summary>
        /// <value>
        ///     The type of the list.
        /// </value>
        public BetriebsdatenViewType BetriebsdatenViewType
        {
            get { return betriebsdatenViewType; }
            set { Set(() => BetriebsdatenViewType, ref betriebsdatenViewType, value); }
        }


        /// <summary>
        ///     Gets or sets the InventoryType
        /// </summary>
        /// <value>
        ///     The InventoryType.
        /// </value>
        public InventoryType InventoryType
        {
            get { return inventoryType; }
            set { Set(() => InventoryType, ref inventoryType, value); }
        }
    }
}

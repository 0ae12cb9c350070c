/*
 * Side-menu entry that adds a Sachkonto and an integer InventarKlasse to
 * BetriebsdatenSideMenuItem. The base constructor still builds the OpenSideMenuCommand from the
 * view model, view type and preview action.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.ViewModels;

namespace ELNOVAN.UI.Betriebsdaten.Model
{
    #region usings

    using System;

    #endregion

    /// <summary>
    ///     Inventory SideMenuItem with <see cref="Sachkonto" />
    /// </summary>
    public class InventorySideMenuItem : BetriebsdatenSideMenuItem
    {
        private Sachkonto sachkonto;
        private int inventarKlasse;

        public InventorySideMenuItem(BetriebsdatenViewModel betriebsdatenViewModel, string name, BetriebsdatenViewType betriebsdatenViewType, Sachkonto sachkonto,
            int inventarKlasse, Action previewAction = null, InventoryType inventoryTypeInitial = InventoryType.None) : base(betriebsdatenViewModel, name,
            betriebsdatenViewType, previewAction, inventoryTypeInitial)
        {
            // The base constructor has already created the command with this instance, so these
            // two values are assigned only after that.
            Sachkonto = sachkonto;
            InventarKlasse = inventarKlasse;
        }

        /// <summary>
        ///     Gets or sets the sachkonto.
        /// </summary>
        /// <value>
        ///     The sachkonto.
        /// </value>
        public Sachkonto Sachkonto
        {
            get { return sachkonto; }
            // The setter is private, so Sachkonto stays fixed after construction while
            // InventarKlasse stays writable.
            private set { Set(() => Sachkonto, ref sachkonto, value); }
        }

        public int InventarKlasse
        {
            get { return inventarKlasse; }
            set { Set(() => InventarKlasse, ref inventarKlasse, value); }
        }
    }
}

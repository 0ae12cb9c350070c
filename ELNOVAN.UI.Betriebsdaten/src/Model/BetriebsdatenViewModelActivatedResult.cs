using System.Collections.Generic;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.Model
{
    /// <summary>
    ///     Betriebsdaten view model activated result.
    /// </summary>
    public class BetriebsdatenViewModelActivatedResult
    {
        /// <summary>
        ///     Gets or sets the demands list.
        /// </summary>
        /// <value>
        ///     The demands list.
        /// </value>
        public List<Sachkonto> DemandsList { get; set; }

        /// <summary>
        ///     Gets or sets the stock inventory list.
        /// </summary>
        /// <value>
        ///     The stock inventory list.
        /// </value>
        public List<Sachkonto> StockInventoryList { get; set; }

        /// <summary>
        ///     Gets or sets the animal inventory list.
        /// </summary>
        /// <value>
        ///     The animal inventory list.
        /// </value>
        public List<Sachkonto> AnimalInventoryList { get; set; }

        /// <summary>
        ///     Gets or sets the farm data list.
        /// </summary>
        /// <value>
        ///     The farm data list.
        /// </value>
        public List<Sachkonto> FarmDataList { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is inventory open.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is inventory open; otherwise, <c>false</c>.
        /// </value>
        public bool IsInventoryOpen { get; set; }

        /// <summary>
        ///     Gets or sets the has inventar entries results.
        /// </summary>
        /// <value>
        ///     The has inventar entries results.
        /// </value>
        public List<HasInventarEntriesResult> HasInventarEntriesResults { get; set; }
    }
}

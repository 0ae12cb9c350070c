using ELNOVAN.Common.Betriebsdaten;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Common
{
    /// <summary>
    /// Implemented by inventory overviews whose selected entry can be deleted through
    /// DeleteInventoryItemCommand.
    /// </summary>
    public interface IDeleteableInventoryViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the selected inventory item
        /// </summary>
        Inventar SelectedInventoryItem { get; }

        /// <summary>
        /// Gets the main farm data viewmodel
        /// </summary>
        BetriebsdatenViewModel BetriebsdatenViewModel { get; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Loads the inventory list from the database async and shows it in an overview
        /// </summary>
        /// <returns>Task</returns>
        Task LoadInventoryListAsync();

        #endregion Methods
    }
}

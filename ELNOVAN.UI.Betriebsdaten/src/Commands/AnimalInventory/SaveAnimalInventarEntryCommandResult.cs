/*
 * Holds the inventory entry returned by the save service in SaveAnimalInventarCommand.
 */
namespace ELNOVAN.UI.Betriebsdaten.Commands.AnimalInventory
{
    internal class SaveAnimalInventarEntryCommandResult
    {
        #region Other Members

        public ELNOVAN.Common.Betriebsdaten.Inventar InventarEntry { get; set;  }

        #endregion Other Members
    }
}

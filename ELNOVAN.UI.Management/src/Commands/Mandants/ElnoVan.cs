namespace ELNOVAN.UI.Management.Commands.Mandants
{
    /// <summary>
    /// The old ElnoVan Cash database (Access file) the client import reads.
    /// </summary>
    public static class ElnoVan
    {
        /// <summary>
        /// IDs of the rows of its key/value table KHKMandant, as the client checks of the Cash
        /// import read them: 0 the client number, 1 the client's short name, 103 the state of the
        /// conversion (a date once the file is converted).
        /// </summary>
        public enum MandantDbTableEnum
        {
            MandantNr = 0,
            Beschrieb = 1,
            IST_MIGRIERT = 103
        }
    }
}

using System;
using System.IO;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
    /// <summary>
    /// Sends a client's DaldaRia (ATE) farm data of one year to the DataPool ("one click to DataPool").
    /// The shared ATE database (AtShared.mdb) is looked for at the office's path, else at the two
    /// default places below.
    /// </summary>
    public static class DaldaRiaToDataPoolHelper
    {
        /// <summary>
        /// Result code of a completed transfer, as the DataPool export summary reads it.
        /// </summary>
        public const int Successful = 100000;

        /// <summary>
        /// The shared ATE database or the client's ATE data path is missing.
        /// </summary>
        public const int MissingAteData = 1;

        /// <summary>
        /// No DataPool user or password is given.
        /// </summary>
        public const int MissingDataPoolUser = 2;

        /// <summary>
        /// The checks passed, but the transfer of the ATE data is not in this code: nothing was sent.
        /// </summary>
        public const int TransferNotAvailable = 3;

        public static string DefaultAteSharedPath { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ATE", "AtShared.mdb");

        public static string DefaultAteSharedPath2 { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "ATE", "AtShared.mdb");

        /// <summary>
        /// Checks what the transfer needs and returns the first missing part's code. The transfer
        /// itself (reading the client's ATE data and handing it to the DataPool receiver) is not in
        /// this code: once the checks pass, nothing is sent and TransferNotAvailable is returned, which
        /// the result dialog shows as a failed DaldaRia row while the rest of the run goes on.
        /// </summary>
        public static int SendDaldaRiaToDataPool(int mandantNumber, int officeNumber, int year, int language, string mandantSetupPath,
            string ateSharedPath, string userName, string password)
        {
            if (string.IsNullOrWhiteSpace(mandantSetupPath) || string.IsNullOrWhiteSpace(ateSharedPath) || !File.Exists(ateSharedPath))
            {
                return MissingAteData;
            }

            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(password))
            {
                return MissingDataPoolUser;
            }

            return TransferNotAvailable;
        }
    }
}

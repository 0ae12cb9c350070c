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

        public static string DefaultAteSharedPath { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ATE", "AtShared.mdb");

        public static string DefaultAteSharedPath2 { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "ATE", "AtShared.mdb");

        /// <summary>
        /// Checks what the transfer needs and returns the first missing part's code. The transfer
        /// itself reads the client's ATE (Access) data, which this build does not hold: it is refused
        /// with a NotSupportedException, which the callers report as a failed transfer.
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

            throw new NotSupportedException($"The DaldaRia transfer of client {mandantNumber} (office {officeNumber}, year {year}) needs the ATE transfer, which this build does not hold.");
        }
    }
}

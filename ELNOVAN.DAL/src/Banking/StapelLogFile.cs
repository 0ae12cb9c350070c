using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Banking;

namespace ELNOVAN.DAL.Banking
{
    /// <summary>
    /// Reads and writes batch log files. Every method opens its own short-lived context, so the
    /// returned entities are detached.
    /// </summary>
    public class StapelLogFile
    {
        /// <summary>
        /// Inserts the given <see cref="Common.Banking.StapelLogFile"/>.
        /// </summary>
        /// <param name="stapelLogFile"><see cref="Common.Banking.StapelLogFile"/>.</param>

        public void InsertStapelLogFile(Common.Banking.StapelLogFile stapelLogFile)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.StapelLogFiles.Add(stapelLogFile);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Asynchronously Insert the given <see cref="Common.Banking.StapelLogFile"/> .
        /// </summary>
        /// <param name="stapelLogFile"><see cref="Common.Banking.StapelLogFile"/>.</param>
        public async Task InsertStapelLogFileAsync(Common.Banking.StapelLogFile stapelLogFile)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.StapelLogFiles.Add(stapelLogFile);
                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Gets the Stapel file from the logFile table based upon the mandantID and stapelId.
        /// </summary>
        /// <param name="mandantId">mandant id.</param>
        /// <param name="stapelId">Stapel id.</param>
        /// <returns><see cref="Common.Banking.StapelLogFile"/>.</returns>
        public Common.Banking.StapelLogFile GetStapelByUebermittlungsdatum(Guid mandantId, Guid stapelId)
        {
            using (var context = new ELNOVANDbContext())
            {
                // This looks up the log file by client and batch id, despite the method name. It
                // throws if more than one log file exists for that pair and returns null if there
                // is none.
                var stapelLogFile = context.StapelLogFiles.SingleOrDefault(
                    s => s.MandantId == mandantId &&
                         s.StapelId == stapelId);
                return stapelLogFile;
            }
        }

        /// <summary>
        /// Gets the Stapel List from the logFile table based upon mandantID.
        /// </summary>
        /// <param name="mandantId">mandant id.</param>
        /// <returns>List of <see cref="Common.Banking.StapelLogFile"/>.</returns>
        public async Task<List<Common.Banking.StapelLogFile>> GetStapelLogFilesAsync(Guid mandantId)
        {
            using (var context = new ELNOVANDbContext())
            {
                // An unknown client yields an empty list, not null.
                var stapelLogFile = await context.StapelLogFiles.Where(
                    s => s.MandantId == mandantId).ToListAsync();
                return stapelLogFile;
            }
        }
    }
}

/*
 * Stores and reads batch log records (StapelLogFile) per mandant, with each method using its own
 * short-lived context. Inserts come in synchronous and asynchronous variants that follow the same
 * Add then SaveChanges sequence, and reads filter by MandantId.
 */
namespace ELNOVAN.DAL.Banking
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using Base;
    using Common.Banking;

    public class StapelLogFileDal : DalBase<StapelLogFile>
    {
        public void InsertStapelLogFile(StapelLogFile stapelLogFile)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.StapelLogFiles.Add(stapelLogFile);
                context.SaveChanges();
            }
        }

        public async Task InsertStapelLogFileAsync(StapelLogFile stapelLogFile)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.StapelLogFiles.Add(stapelLogFile);
                await context.SaveChangesAsync();
            }
        }

        public StapelLogFile GetStapelByUebermittlungsdatum(Guid mandantId, Guid stapelId)
        {
            using (var context = new ELNOVANDbContext())
            {
                // SingleOrDefault returns null when no record matches the mandant and batch ID,
                // and throws if more than one does.
                var result = context.StapelLogFiles.SingleOrDefault(s=> s.MandantId == mandantId && s.StapelId == stapelId);
                return result;
            }
        }

        public async Task<List<StapelLogFile>> GetStapelLogFilesAsync(Guid mandantId)
        {
            using (var context = new ELNOVANDbContext())
            {
                var result = await context.StapelLogFiles.Where(s => s.MandantId == mandantId).ToListAsync();
                return result;
            }
        }
        /// <summary>
        /// Supplies the StapelLogFiles set to the generic DalBase members.
        /// </summary>
        protected override DbSet<StapelLogFile> GetDbSet(ELNOVANDbContext context)
        {
            return context.StapelLogFiles;
        }
    }
}

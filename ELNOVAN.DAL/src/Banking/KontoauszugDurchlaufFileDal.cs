/*
 * Stores and reads KontoauszugDurchlaufFile records, with each method using its own short-lived
 * ELNOVANDbContext. Adding a record logs and rethrows on failure, so the caller learns the insert
 * did not happen. Both read overloads log and return null on failure, so callers must tell null
 * (error) apart from an empty list (no files). One overload narrows the result to a single
 * KontoauszugDurchlaufId within the mandant; the other returns all files of the mandant.
 */
using ELNOVAN.Common.Banking;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.DAL.Banking
{
    /// <summary>
    /// Handles storage of a Kontoauszug import process and all produced files.
    /// </summary>
    public class KontoauszugDurchlaufFileDal
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    
        /// <summary>
        /// Adds the one entity and saves it in a single SaveChangesAsync call. Values generated by
        /// the store are written back to the passed object after the save.
        /// </summary>
        public async Task AddKontoauszugDurchlaufFileAsync(KontoauszugDurchlaufFile kontoauszugDurchlaufFile)
        {
            try
            {
                Log.DebugFormat("Insert kontoauszugDurchlaufFile.");
                using (var context = new ELNOVANDbContext())
                {
                    context.KontoauszugDurchlaufFiles.Add(kontoauszugDurchlaufFile);
                    await context.SaveChangesAsync();
                }
                Log.DebugFormat("Successfully inserted kontoauszugDurchlaufFile.");
            }
            catch (Exception ex)
            {
                // The error is logged and passed on, so the caller is told that the file was not
                // stored.
                Log.ErrorFormat("Exception occured while AddKontoauszugDurchlaufFile. Exception Message=" + ex.Message + ",\nStackTrace:\n" + ex.StackTrace + ".");
                throw;
            }
        }

        /// <summary>
        /// Gets the KontoauszugDurchlaufFiles.
        /// </summary>
        /// <param name="kontoAuszugDurchlaufId">The ID of <see cref="KontoauszugDurchlaufFile.KontoauszugDurchlaufId"/>.</param>
        /// <param name="mandantId">The ID of <see cref="KontoauszugDurchlaufFile.MandantId"/>.</param>
        public async Task<List<KontoauszugDurchlaufFile>> GetKontoauszugDurchlaufFilesAsync(Guid kontoAuszugDurchlaufId, Guid mandantId)
        {
            try
            {
                Log.DebugFormat($"GetKontoauszugDurchlaufFiles => Started. Getting entities with KontoauszugDurchlaufId: {kontoAuszugDurchlaufId} and mandant id: {mandantId}");
                using (var context = new ELNOVANDbContext())
                {       
                    // Both MandantId and KontoauszugDurchlaufId must match. A Durchlauf id
                    // belonging to another mandant therefore yields an empty list, not null.
                    var kontoAuszugDurchlaufFiles = await context.KontoauszugDurchlaufFiles.Where(k => k.MandantId == mandantId && k.KontoauszugDurchlaufId == kontoAuszugDurchlaufId).ToListAsync();

                    Log.DebugFormat($"GetKontoauszugDurchlaufFiles => Finished getting entities with KontoauszugDurchlaufId: {kontoAuszugDurchlaufId} and mandant id: {mandantId}. Count: {kontoAuszugDurchlaufFiles.Count}");
                    return kontoAuszugDurchlaufFiles;
                }
            }
            catch (Exception ex)
            {
                Log.ErrorFormat($"Exception occured while AddKontoauszugDurchlaufFile. KontoauszugDurchlaufId: {kontoAuszugDurchlaufId}, mandant id: {mandantId}, Exception Message={ex.Message},\nStackTrace:\n{ex.StackTrace}.");
            }

            // Reached only when the query threw, after the error has been logged.
            return null;
        }

        /// <summary>
        /// Gets the KontoauszugDurchlaufFiles.
        /// </summary>
        /// <param name="mandantId">The ID of <see cref="KontoauszugDurchlaufFile.MandantId"/>.</param>
        public async Task<List<KontoauszugDurchlaufFile>> GetKontoauszugDurchlaufFilesAsync(Guid mandantId)
        {
            try
            {
                Log.DebugFormat($"GetKontoauszugDurchlaufFiles => Started. Getting entities with mandant id: {mandantId}");
                using (var context = new ELNOVANDbContext())
                {
                    // Returns the files of every Durchlauf of the mandant. Without an OrderBy,
                    // their order is whatever the database returns.
                    var kontoAuszugDurchlaufFiles = await context.KontoauszugDurchlaufFiles.Where(k => k.MandantId == mandantId).ToListAsync();

                    Log.DebugFormat($"GetKontoauszugDurchlaufFiles => Finished getting entities with mandant id: {mandantId}. Count: {kontoAuszugDurchlaufFiles.Count}");
                    return kontoAuszugDurchlaufFiles;
                }
            }
            catch (Exception ex)
            {
                Log.ErrorFormat($"Exception occured while GetKontoauszugDurchlaufFilesAsync. Mandant id: {mandantId}, Exception Message={ex.Message},\nStackTrace:\n{ex.StackTrace}.");
            }

            // As in the other overload, null signals a logged failure rather than an empty result.
            return null;
        }
    }
}

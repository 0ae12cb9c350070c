/*
 * Stores and queries clients (Mandant rows) and their per-client data through Entity Framework.
 * Reads load one client with its users and groups and copy in the language value from the settings
 * table. Create and update first save the client row with its user and group collections emptied.
 * They then rebuild those many-to-many links in separate contexts from IDs captured before the
 * emptying. A long series of RemoveAll methods each wipes one table's rows for a client, and three
 * Merge methods reconcile an imported DataTable with stored rows by updating, inserting, then
 * soft-deleting or removing. Counting, paging and page lookup share one query builder, so their
 * filters agree.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using EntityFramework.BulkInsert.Extensions;
using EntityFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace ELNOVAN.DAL.Management
{
    /// <summary>
    /// Data access for clients (Mandant) and their settings. Every method opens and disposes its
    /// own ELNOVANDbContext, so no entity stays tracked between calls, and objects passed in or
    /// returned are detached.
    /// </summary>
    public class MandantManagement
    {
        #region Logger
        
        /// <summary>
        /// Static logger for the declaring type, shared by all instances. The bulk, remove and
        /// merge methods write progress and error entries to it before rethrowing.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Holt einen Datensatz dedizierten Mandanten ab.
        /// </summary>
        public Mandant GetMandant(Guid mandantID)
        {
            // The client is read and the language is filled in within the same context, so both
            // queries see one connection and the returned entity is complete before disposal.
            using (var db = new ELNOVANDbContext())
            {
                // Only a client whose DeleteTS is null is found, so a soft-deleted client yields
                // null like a missing one. SingleOrDefault throws if two active rows share the ID.
                // The Includes fill Users and UserGroups here because the context is gone once the
                // method returns.
                var dbMandant = db.Mandants
                                                .Where(m => m.MandantID == mandantID && m.DeleteTS == null)
                                                .Include(m => m.Users)
                                                .Include(m => m.UserGroups)
                                                .SingleOrDefault();
                // Null signals "not found or deleted"; callers must check for it before using the
                // result.
                if (dbMandant == null)
                    return null;

                // The language is not read from the client row but from the Sprache setting of
                // this client. FirstOrDefault takes any matching row, regardless of its Jahr or
                // DeleteTS, and the order among several matches is left to the database.
                var mandantSetting = db.MandantSettings.Where(m => m.Key == MandantSettingStrings.Sprache && m.MandantID == dbMandant.MandantID).FirstOrDefault();
                if (mandantSetting != null)
                {
                    // No SaveChanges follows, so the value is only handed back on the returned
                    // object and not written to the client row. Without a Sprache setting, the
                    // property keeps whatever the loaded entity holds.
                    dbMandant.Sprache = mandantSetting.StringValue;
                }

                return dbMandant;
            }
        }

        /// <summary>
        /// Asynchronous counterpart of GetMandant with the same filters, includes and language
        /// overlay; both awaits run on one context, one after the other.
        /// </summary>
        public async Task<Mandant> GetMandantAsync(Guid mandantID)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Same lookup as the synchronous version: an active client by ID with users and
                // groups loaded, throwing if more than one active row matches.
                var dbMandant = await context.Mandants
                                                .Where(m => m.MandantID == mandantID && m.DeleteTS == null)
                                                .Include(m => m.Users)
                                                .Include(m => m.UserGroups)
                                                .SingleOrDefaultAsync();
                if (dbMandant == null)
                    return null;

                // Takes the first Sprache setting of the client regardless of year or deletion
                // mark, just as GetMandant does.
                var mandantSetting = await context.MandantSettings.Where(m => m.Key == MandantSettingStrings.Sprache && m.MandantID == dbMandant.MandantID).FirstOrDefaultAsync();
                if (mandantSetting != null)
                {
                    dbMandant.Sprache = mandantSetting.StringValue;
                }

                return dbMandant;
            }
        }

        /// <summary>
        /// Erstelle einen neuen Mandant.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="user">Zugewiesener Benutzer des Mandanten.</param>
        public void CreateMandant(Mandant mandant, User user)
        {
            // The link IDs must be read before the collections are cleared below, because after
            // Clear these lists are the only record of which users and groups the client should
            // have. The acting user may be added; see GetUserIds.
            var userIds = GetUserIds(mandant, user);
            // Group IDs are copied as they stand; unlike users, no extra group is added.
            var userGroupIds = GetUserGroupIds(mandant);

            // With the collections emptied, Add only inserts the client itself. Left filled, Add
            // would also mark the detached User and UserGroup objects as new rows. The links are
            // written afterwards against entities loaded fresh from the database.
            mandant.Users.Clear();
            mandant.UserGroups.Clear();

            using (var db = new ELNOVANDbContext())
            {
                // The client row is committed before any link is written. The association methods
                // load it with Single, which throws if the row does not exist yet.
                db.Mandants.Add(mandant);
                db.SaveChanges();
            }

            // Users are linked before groups, each in its own context and save. If the group step
            // fails, the client and its user links are already stored and stay so.
            SaveUserAssociations(mandant, userIds);
            SaveUserGroupAssociations(mandant, userGroupIds);
        }

        /// <summary>
        /// Erstelle einen neuen Mandant.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="user">Zugewiesener Benutzer des Mandanten.</param>
        public async Task CreateMandantAsync(Mandant mandant, User user)
        {
            // IDs are captured before the clear for the same reason as in CreateMandant: the lists
            // below are the only copy of the desired links.
            var userIds = GetUserIds(mandant, user);
            var userGroupIds = GetUserGroupIds(mandant);

            // Emptying the collections keeps Add from inserting the attached users and groups as
            // new rows.
            mandant.Users.Clear();
            mandant.UserGroups.Clear();

            using (var context = new ELNOVANDbContext())
            {
                // The client is saved before the awaited association steps, which need the row to
                // exist.
                context.Mandants.Add(mandant);
                await context.SaveChangesAsync();
            }

            // Awaited one after the other, so the group links are written only after the user
            // links have been saved successfully.
            await SaveUserAssociationsAsync(mandant, userIds);
            await SaveUserGroupAssociationsAsync(mandant, userGroupIds);
        }

        /// <summary>
        /// Insert all given entities in bulk.
        /// </summary>
        /// <typeparam name="TEntityType">The type of the t entity type.</typeparam>
        /// <param name="entities">The entities.</param>
        public async Task AddAsync<TEntityType>(List<TEntityType> entities)
        {
            // Generic bulk insert of a caller-supplied list in one context. TEntityType has to be
            // an entity type mapped in ELNOVANDbContext for BulkInsert to find its table.
            try
            {
                Log.Debug($"{nameof(AddAsync)} => Insert entities of type {typeof(TEntityType)}.");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // BulkInsert sends the rows to the database itself instead of adding them to
                    // the change tracker, so the SaveChangesAsync below has no tracked entities
                    // from this call to write.
                    context.BulkInsert(entities);

                    await context.SaveChangesAsync();
                }
                // The count is read from the list passed in, not from the database.
                Log.Debug($"{nameof(AddAsync)} => Successfully inserted kontoauszugDurchlaufFiles (Count={entities.Count}).");

            }
            catch (Exception ex)
            {
                // Failures are logged with message and stack trace and then rethrown, so the
                // caller still receives the exception after the log entry exists.
                Log.Error($"{nameof(AddAsync)} => Exception occured while adding multiple items. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}.");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all bookings.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllBuchungsAsync(Guid mandantID)
        {
            // Physically deletes every booking of the client. The rows are gone for good, not
            // marked with DeleteTS, and a client without bookings is a no-op.
            try
            {
                Log.Debug($"{nameof(RemoveAllBuchungsAsync)} => Remove all buchung entries. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Delete() from EntityFramework.Extensions builds one DELETE statement from
                    // this filter and runs it at once, without loading entities. The following
                    // SaveChangesAsync therefore has nothing tracked to write.
                    context.Buchungs.Where(b => b.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllBuchungsAsync)} => Successfully removed all account entries. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                // Logged and rethrown, like every RemoveAll method here, so a caller running
                // several removals in sequence stops at the first failing table.
                Log.Error($"{nameof(RemoveAllBuchungsAsync)} => Exception occured while RemoveAllBuchungsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}.");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all booking templates.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllBuchungVorlageAsync(Guid mandantID)
        {
            // Deletes all booking templates of the client in one statement; other tables,
            // including bookings made from these templates, are not touched.
            try
            {
                Log.Debug($"{nameof(RemoveAllBuchungVorlageAsync)} => Remove all booking templates. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete without loading rows. Any constraints between tables have to be
                    // satisfied by the order in which the caller runs the RemoveAll methods.
                    context.BuchungVorlages.Where(b => b.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllBuchungVorlageAsync)} => Successfully removed all booking templates. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllBuchungVorlageAsync)} => Exception occured while RemoveAllBuchungVorlageAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}.");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all mandant settings.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllMandantSettingsAsync(Guid mandantID)
        {
            // Removes every setting row of the client, whatever its Jahr, Key or DeleteTS. Compare
            // RemoveAllBetriebsdatenSettingsAsync, which keeps all but a fixed set of keys.
            try
            {
                Log.Debug($"{nameof(RemoveAllMandantSettingsAsync)} => Remove all mandant settings. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Unlike the neighbouring methods, the settings are loaded and removed one by
                    // one through the change tracker. The DELETE statements are sent only by the
                    // single SaveChangesAsync below, so nothing is removed if an earlier step
                    // throws.
                    var settingsToDelete = context.MandantSettings.Where(m => m.MandantID == mandantID).ToList();
                    foreach (var setting in settingsToDelete)
                    {
                        context.MandantSettings.Remove(setting);
                    }

                    // Sends one delete per loaded setting; with no settings, nothing is sent.
                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllMandantSettingsAsync)} => Successfully removed all mandant settings. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllMandantSettingsAsync)} => Exception occured while RemoveAllMandantSettingsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}.");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all nominal accounts.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllNominalAccountsAsync(Guid mandantID)
        {
            // Deletes the client's nominal accounts (Sachkonto rows) physically, including those
            // previously soft-deleted by MergeNominalAccounts.
            try
            {
                Log.Debug($"{nameof(RemoveAllNominalAccountsAsync)} => Remove all nominal accounts. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // One batch DELETE filtered by MandantID; no entity is loaded or tracked.
                    context.Sachkontos.Where(s => s.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllNominalAccountsAsync)} => Successfully removed all nominal accounts. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllNominalAccountsAsync)} => Exception occured while RemoveAllNominalAccountsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}.");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all cost units.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllCostUnitsAsync(Guid mandantID)
        {
            // Physically deletes all cost units (Kostenkonto rows) of the client, active and
            // soft-deleted alike.
            try
            {
                Log.Debug($"{nameof(RemoveAllCostUnitsAsync)} => Remove all cost units. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Runs immediately as a batch statement; the SaveChangesAsync that follows
                    // commits nothing further.
                    context.Kostenkontos.Where(k => k.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllCostUnitsAsync)} => Successfully removed all cost units. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllCostUnitsAsync)} => Exception occured while RemoveAllCostUnitsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all hausbanks.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllHausbanksAsync(Guid mandantID)
        {
            // Removes all Hausbank rows of the client in one statement; other banking tables such
            // as Zahlungsverbindung have their own RemoveAll method.
            try
            {
                Log.Debug($"{nameof(RemoveAllHausbanksAsync)} => Remove all hausbanks. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Filter on MandantID; rows of other clients are untouched, and an unknown ID
                    // simply affects zero rows.
                    context.Hausbanks.Where(k => k.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllHausbanksAsync)} => Successfully removed all hausbanks. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllHausbanksAsync)} => Exception occured while RemoveAllHausbanksAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all inventars.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllInventarsAsync(Guid mandantID)
        {
            // Deletes all Inventar rows of the client without loading them.
            try
            {
                Log.Debug($"{nameof(RemoveAllInventarsAsync)} => Remove all inventars. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete; nothing is cached in the context, so no stale entity remains
                    // afterwards.
                    context.Inventars.Where(k => k.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllInventarsAsync)} => Successfully removed all inventars. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllInventarsAsync)} => Exception occured while RemoveAllInventarsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Kontoauszugs.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllKontoauszugsAsync(Guid mandantID)
        {
            // Deletes all Kontoauszug rows of the client. The related run and file rows are
            // handled by RemoveAllKontoauszugDurchlaufAsync and
            // RemoveAllKontoauszugDurchlaufFileAsync.
            try
            {
                Log.Debug($"{nameof(RemoveAllKontoauszugsAsync)} => Remove all kontoauszugs. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Executed at once by the extension method, independent of the
                    // SaveChangesAsync call after it.
                    context.Kontoauszugs.Where(k => k.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllKontoauszugsAsync)} => Successfully removed all kontoauszugs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllKontoauszugsAsync)} => Exception occured while RemoveAllKontoauszugsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Stapels.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllStapelAsync(Guid mandantID)
        {
            // Deletes all Stapel rows of the client; their log files are removed separately by
            // RemoveAllStapelLogFilesAsync.
            try
            {
                Log.Debug($"{nameof(RemoveAllStapelAsync)} => Remove all stapel. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Single batch statement keyed on MandantID.
                    context.Stapels.Where(k => k.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllStapelAsync)} => Successfully removed all stapel. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllStapelAsync)} => Exception occured while RemoveAllStapelAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Stapel LogFiles.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllStapelLogFilesAsync(Guid mandantID)
        {
            // Deletes the client's StapelLogFile rows; this table names its key column MandantId,
            // and the lambda has to follow the entity's property name.
            try
            {
                Log.Debug($"{nameof(RemoveAllStapelLogFilesAsync)} => Remove all stapel log files. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete without change tracking.
                    context.StapelLogFiles.Where(k => k.MandantId == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllStapelLogFilesAsync)} => Successfully removed all stapel log files. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllStapelLogFilesAsync)} => Exception occured while RemoveAllStapelLogFilesAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all kontoauszug durchlauf.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllKontoauszugDurchlaufAsync(Guid mandantID)
        {
            // Deletes all KontoauszugDurchlauf rows of the client in one statement.
            try
            {
                Log.Debug($"{nameof(RemoveAllKontoauszugDurchlaufAsync)} => Remove all KontoauszugDurchlauf. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Filtered on the entity's MandantId property; the deletion runs immediately.
                    context.KontoauszugDurchlaufs.Where(k => k.MandantId == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllKontoauszugDurchlaufAsync)} => Successfully removed all KontoauszugDurchlaufs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllKontoauszugDurchlaufAsync)} => Exception occured while RemoveAllKontoauszugDurchlaufAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all KontoauszugDurchlaufFile.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllKontoauszugDurchlaufFileAsync(Guid mandantID)
        {
            // Deletes all KontoauszugDurchlaufFile rows of the client. The log text reuses the
            // name of the run method, so log searches must look under
            // RemoveAllKontoauszugDurchlaufAsync.
            try
            {
                Log.Debug($"{nameof(RemoveAllKontoauszugDurchlaufAsync)} => Remove all KontoauszugDurchlaufFile. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete of the file rows; the run rows stay until their own method is
                    // called.
                    context.KontoauszugDurchlaufFiles.Where(k => k.MandantId == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllKontoauszugDurchlaufAsync)} => Successfully removed all KontoauszugDurchlaufFiles. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllKontoauszugDurchlaufAsync)} => Exception occured while RemoveAllKontoauszugDurchlaufAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Grundstueck.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllGrundstuecksAsync(Guid mandantID)
        {
            // Deletes all Grundstueck rows of the client. Land-use rows are deleted separately by
            // RemoveAllBodennutzungsAsync and RemoveAllBodennutzungDetailsAsync.
            try
            {
                Log.Debug($"{nameof(RemoveAllGrundstuecksAsync)} => Remove all Grundstuecks. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // One DELETE statement keyed on MandantID, run without loading entities.
                    context.Grundstuecks.Where(b => b.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllGrundstuecksAsync)} => Successfully removed all Grundstuecks. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllGrundstuecksAsync)} => Exception occured while RemoveAllGrundstuecksAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all BodennutzungDetails.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllBodennutzungDetailsAsync(Guid mandantID)
        {
            // Deletes all BodennutzungDetail rows of the client; the parent Bodennutzung rows have
            // their own method.
            try
            {
                Log.Debug($"{nameof(RemoveAllBodennutzungDetailsAsync)} => Remove all BodennutzungDetails. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete; affects only this table.
                    context.BodennutzungDetails.Where(b => b.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllBodennutzungDetailsAsync)} => Successfully removed all BodennutzungDetails. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllBodennutzungDetailsAsync)} => Exception occured while RemoveAllBodennutzungDetailsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Bodennutzung.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllBodennutzungsAsync(Guid mandantID)
        {
            // Deletes all Bodennutzung rows of the client in one statement.
            try
            {
                Log.Debug($"{nameof(RemoveAllBodennutzungsAsync)} => Remove all Bodennutzungs. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Immediate batch DELETE; the save afterwards has no tracked work.
                    context.Bodennutzungs.Where(b => b.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllBodennutzungsAsync)} => Successfully removed all Bodennutzungs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllBodennutzungsAsync)} => Exception occured while RemoveAllBodennutzungsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Deletes all Divisor rows of the client in one statement, with the same logging and
        /// rethrow pattern as the other RemoveAll methods.
        /// </summary>
        public async Task RemoveAllDivisorsAsync(Guid mandantID)
        {
            try
            {
                Log.Debug($"{nameof(RemoveAllDivisorsAsync)} => Remove all Divisors. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete filtered on MandantID, run without loading any Divisor entity.
                    context.Divisors.Where(b => b.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllDivisorsAsync)} => Successfully removed all Divisors. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllDivisorsAsync)} => Exception occured while RemoveAllDivisorsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Lieferung.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllLieferungsAsync(Guid mandantID)
        {
            // Deletes all Lieferung rows of the client.
            try
            {
                Log.Debug($"{nameof(RemoveAllLieferungsAsync)} => Remove all Lieferungs. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // One DELETE statement; zero matching rows is not an error.
                    context.Lieferungs.Where(b => b.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllLieferungsAsync)} => Successfully removed all Lieferungs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllLieferungsAsync)} => Exception occured while RemoveAllLieferungsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all BetriebsdatenSettings.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllBetriebsdatenSettingsAsync(Guid mandantID)
        {
            // Removes only the operating-data settings of the client. Other settings, such as the
            // language read by GetMandant, are kept.
            try
            {
                Log.Debug($"{nameof(RemoveAllBetriebsdatenSettingsAsync)} => Remove all BetriebsdatenSettings. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // These eleven keys make up the removed set; adding a key here is the way to
                    // include another setting in this reset.
                    var keyList = new List<string>();
                    keyList.Add(MandantSettingStrings.Produktionskatasterzone);
                    keyList.Add(MandantSettingStrings.Produktionsform);
                    keyList.Add(MandantSettingStrings.Zusatz1);
                    keyList.Add(MandantSettingStrings.Zusatz2);
                    keyList.Add(MandantSettingStrings.Zusatz3);
                    keyList.Add(MandantSettingStrings.Zusatz4);
                    keyList.Add(MandantSettingStrings.StatistikZuordnungBetriebstyp);
                    keyList.Add(MandantSettingStrings.StatistikZuordnungRegion);
                    keyList.Add(MandantSettingStrings.StatistikZuordnungGroesse);
                    keyList.Add(MandantSettingStrings.StatistikZuordnungEigentumsverhaeltnis);
                    keyList.Add(MandantSettingStrings.StatistikZuordnungLandbauform);

                    // All settings of the client are loaded and filtered in memory. The key test
                    // is therefore C# string equality, exact and case-sensitive, not the database
                    // collation. It applies to every Jahr and to soft-deleted rows too.
                    foreach (MandantSetting mandantSetting in context.MandantSettings.Where(m => m.MandantID == mandantID).ToList())
                    {
                        // Find returns null when no listed key equals the setting's key; calling
                        // ToString on a string returns the same string.
                        if (keyList.Find(s => s.ToString() == mandantSetting.Key) != null)
                        {
                            context.MandantSettings.Remove(mandantSetting);
                        }

                    }
                    // Sends the collected deletes in one save; if nothing matched, no statement is
                    // sent.
                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllBetriebsdatenSettingsAsync)} => Successfully removed all BetriebsdatenSettings. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllBetriebsdatenSettingsAsync)} => Exception occured while RemoveAllBetriebsdatenSettingsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all ZahlungBuchungs.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllZahlungBuchungsAsync(Guid mandantID)
        {
            // Deletes all ZahlungBuchung rows of the client; the Zahlung rows themselves are
            // deleted by RemoveAllZahlungsAsync.
            try
            {
                Log.Debug($"{nameof(RemoveAllZahlungBuchungsAsync)} => Remove all ZahlungBuchungs. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete, executed immediately.
                    context.ZahlungBuchungs.Where(z => z.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllZahlungBuchungsAsync)} => Successfully removed all ZahlungBuchungs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllZahlungBuchungsAsync)} => Exception occured while RemoveAllZahlungBuchungsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Zahlung.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllZahlungsAsync(Guid mandantID)
        {
            // Deletes all Zahlung rows of the client in one statement.
            try
            {
                Log.Debug($"{nameof(RemoveAllZahlungsAsync)} => Remove all zahlungs. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Filter on MandantID; runs without loading entities.
                    context.Zahlungs.Where(z => z.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllZahlungsAsync)} => Successfully removed all zahlungs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllZahlungsAsync)} => Exception occured while RemoveAllZahlungsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Deletes all QrPayment rows of the client in one statement, logging before and after and
        /// rethrowing on failure.
        /// </summary>
        public async Task RemoveAllQrPaymentsAsync(Guid mandantID)
        {
            try
            {
                Log.Debug($"{nameof(RemoveAllQrPaymentsAsync)} => Remove all qr payments. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // QrPayment keys on MandantId; batch delete without change tracking.
                    context.QrPayments.Where(z => z.MandantId == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllQrPaymentsAsync)} => Successfully removed all qr payments. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllQrPaymentsAsync)} => Exception occured while RemoveAllQrPaymentsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all Zahlungsverbindungen.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllZahlungsverbindungsAsync(Guid mandantID)
        {
            // Deletes all Zahlungsverbindung rows of the client.
            try
            {
                Log.Debug($"{nameof(RemoveAllZahlungsverbindungsAsync)} => Remove all zahlungsverbindungs. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // One DELETE statement, committed by the extension itself.
                    context.Zahlungsverbindungs.Where(z => z.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllZahlungsverbindungsAsync)} => Successfully removed all zahlungsverbindungs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllZahlungsverbindungsAsync)} => Exception occured while RemoveAllZahlungsverbindungsAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Deletes all QrPaymentAddress rows of the client in one statement, with the same
        /// log-and-rethrow handling.
        /// </summary>
        public async Task RemoveAllQrPaymentAddressesAsync(Guid mandantID)
        {
            try
            {
                Log.Debug($"{nameof(RemoveAllQrPaymentAddressesAsync)} => Remove all qr payment addresses. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete keyed on the entity's MandantId property.
                    context.QrPaymentAddresses.Where(z => z.MandantId == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllQrPaymentAddressesAsync)} => Successfully removed all qr payment addresses. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllQrPaymentAddressesAsync)} => Exception occured while RemoveAllQrPaymentAddressesAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all vat codes.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllVatCodesAsync(Guid mandantID)
        {
            // Deletes all Mehrwertsteuer rows of the client physically, including codes
            // soft-deleted by MergeVatCodes.
            try
            {
                Log.Debug($"{nameof(RemoveAllVatCodesAsync)} => Remove all vat codes. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Immediate batch DELETE filtered on MandantID.
                    context.Mehrwertsteuers.Where(m => m.MandantID == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllVatCodesAsync)} => Successfully removed all vat codes. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllVatCodesAsync)} => Exception occured while RemoveAllVatCodesAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Remove all export booking runs.
        /// </summary>
        /// <param name="mandantID">The mandant ID.</param>
        public async Task RemoveAllExportBuchungRunsAsync(Guid mandantID)
        {
            // Deletes all ExportBuchungRun rows of the client; its log lines carry the VAT-code
            // method's name.
            try
            {
                Log.Debug($"{nameof(RemoveAllVatCodesAsync)} => Remove all export buchung runs. (MandantID={mandantID})");

                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    // Batch delete keyed on MandantId, run without loading entities.
                    context.ExportBuchungRuns.Where(m => m.MandantId == mandantID).Delete();

                    await context.SaveChangesAsync();
                }

                Log.Debug($"{nameof(RemoveAllVatCodesAsync)} => Successfully removed all export buchung runs. (MandantID={mandantID})");

            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(RemoveAllVatCodesAsync)} => Exception occured while RemoveAllVatCodesAsync. Exception Message={ex.Message}, StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// DeleteMandant.
        /// </summary>
        /// <param name="mandant">Mandant.</param>
        public async Task DeleteMandantAsync(Mandant mandant)
        {
            // No row is deleted here. The detached client is attached and marked Modified, so
            // every mapped column is written from the passed object, and any deletion marker must
            // already be set on it.
            using (var context = new ELNOVANDbContext())
            {
                context.Mandants.Attach(mandant);
                context.Entry(mandant).State = EntityState.Modified;
                // The client's Users and UserGroups collections, if filled, are attached with it
                // as unchanged; their links are not rewritten by this save.
                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Lösche einen Mandant aus der Datenbank.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="user">Zugewiesener Benutzer des Mandanten.</param>
        public async Task RemoveMandantAsync(Mandant mandant, User user)
        {
            // Unlike DeleteMandantAsync, this issues a physical DELETE of the client row.
            using (var context = new ELNOVANDbContext())
            {
                context.Mandants.Attach(mandant);

                // The client is taken out of the passed user's in-memory Mandants collection
                // before the row is marked for deletion.
                user.Mandants.Remove(mandant);
                context.Entry(mandant).State = EntityState.Deleted;

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Prüfe ob die angegebene Mandant-Nr für dedizierten Mandanten im Datenbestand bereits vorhanden ist.
        /// </summary>
        /// <param name="officeId"></param>
        /// <param name="mandantID">Gesuchter NULLABLE Mandant.</param>
        /// <param name="mandantNumber">Zu prüfende Mandant-Nr.</param>
        /// <returns>TRUE falls die Mandant-Nr bereits vorhanden, ansonsten FALSE.</returns>
        public async Task<bool> CheckExistMandantNumberAsync(Guid officeId, Guid mandantID, int mandantNumber)
        {
            // Returns true when no other client of the same office uses the number, meaning the
            // number is free. The client with mandantID is left out, so keeping its own number on
            // edit passes. Soft-deleted clients still count, so their numbers stay taken. Example:
            // office O holds A with number 100; checking 100 for A gives true, for any other ID
            // false.
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // Select all mandants with the same mandantnumber
                return (await context.Mandants.Where(mandant => mandant.MandantNumber == mandantNumber &&
                                                     mandant.MandantID != mandantID &&
                                                     mandant.OfficeID == officeId).CountAsync()) == 0;
            }
        }

        /// <summary>
        /// Ermittle Anzahl Mandanten.
        /// </summary>
        /// <param name="officeID">Kanzlei Id.</param>
        /// <param name="userID">ID des aktuell angemeldeten Benutzers.</param>
        /// <param name="onlyDeleted">Filter for gelöscht.</param>
        /// <param name="searchPattern">Suchmuster.</param>
        /// <returns>Anzahl Mandanten</returns>
        public int GetMandantCount(Guid? officeID, Guid? userID, bool? onlyDeleted, string searchPattern, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
        {
            // Builds the same filtered query as GetMandants and GetMandantPageIndex, so the count
            // matches the total of the paged list for identical arguments.
            using (var context = new ELNOVANDbContext())
            {
                var query = GetMandantQueryable(officeID, userID, onlyDeleted, searchPattern, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe, context);

                // Count is translated to SQL; no clients are loaded.
                return query.Count();
            }
        }

        /// <summary>
        /// Ermittle alle Mandanten eines bestimmten Benutzergruppe.
        /// </summary>
        /// <param name="userGroup">Benutzergroupe.</param>
        /// <returns>Liste von Mandanten.</returns>
        public List<Mandant> GetMandantsByUserGroup(UserGroup userGroup)
        {
            // userGroup must not be null, since its ID is read inside the query.
            using (var context = new ELNOVANDbContext())
            {
                // Deletion is judged here by DeleteUser, not DeleteTS. Only group links are
                // checked, so clients linked to the group's users but not to the group itself are
                // not returned.
                var query = context.Mandants.Where(m => m.DeleteUser == null && m.UserGroups.Any(u => u.UserGroupId == userGroup.UserGroupId));

                return query.ToList();
            }
        }

        /// <summary>
        /// Ermittle alle Mandanten.
        /// </summary>
        /// <param name="officeID">Kanzlei Id.</param>
        /// <param name="userID">Id des aktuell angemeldeten Benutzers.</param>
        /// <param name="onlyDeleted">Filter for gelöscht.</param>
        /// <param name="searchPattern">Suchmuster.</param>
        /// <returns>Liste von Mandanten.</returns>
        public List<Mandant> GetMandants(Guid? officeID, Guid? userID, bool? onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
        {
            // Filters through the shared builder, then pages the result.
            using (var context = new ELNOVANDbContext())
            {
                var query = GetMandantQueryable(officeID, userID, onlyDeleted, searchPattern, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe, context);
                // Pages are zero-based and ordered by MandantNumber; Entity Framework requires the
                // OrderBy before Skip. Example: pageIndex 2 and pageSize 25 skip 50 rows and
                // return rows 51 to 75.
                return query.OrderBy(m => m.MandantNumber).Skip(pageIndex * pageSize).Take(pageSize).ToList();
            }
        }

        /// <summary>
        /// Ermittle PageIndex für einen bestimmten Mandanten vor der angegebenen Page-Size. In diesem Fall gibt es PageSize for SQL Server oder Oracle.
        /// </summary>
        /// <param name="mandantId">Id dedizierten Mandanten</param>
        /// <param name="officeID">Kanzlei Id.</param>
        /// <param name="userID">Id des Benutzers.</param>
        /// <param name="onlyDeleted">Filter for gelöscht.</param>
        /// <param name="searchPattern">Suchmuster.</param>
        /// <param name="pageSize">Page size des aktuell angegebenen Benutzers.</param>
        /// <param name="pageIndex">Page index des aktuell angegebenen Benutzers.</param>
        /// <returns>Page index des gefilterten Mandanten.</returns>
        public int GetMandantPageIndex(Guid? mandantId, Guid? officeID, Guid? userID, bool? onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
        {
            using (var context = new ELNOVANDbContext())
            {

                // Starts from the same filtered query as GetMandants, so the row position found
                // below matches the list the user pages through.
                var query = GetMandantQueryable(officeID, userID, onlyDeleted, searchPattern, filterRole, filterUser, showUnassociatedUsers, showOnlyAssignedToMe, context);
                // The LINQ query is turned into its SQL text, so it can be wrapped by hand in a
                // ROW_NUMBER query.
                string strQuery = (query as DbQuery<Mandant>).ToTraceString();
                // Substring(6) drops the leading six characters, the SELECT keyword, so that the
                // row-number column can be placed in front of the original select list.
                strQuery = strQuery.Substring(6);
                // Numbers the filtered rows by MandantNumber, the same order GetMandants uses, and
                // keeps only the row of the wanted client; ROW_NUMBER starts at 1.
                strQuery = "SELECT tt.rownumber FROM (SELECT ROW_NUMBER() OVER(ORDER BY MandantNumber) as rownumber, " + strQuery + ") as tt WHERE tt.MandantID = '" + mandantId + "'";
                // FirstOrDefault yields 0 when the client is not in the filtered set.
                long lngMandantID = context.Database.SqlQuery<long>(strQuery).FirstOrDefault();
                // Converts the 1-based row number to a zero-based page. Example: pageSize 25 and
                // row 26 give ceil(26/25) = 2, minus 1 = page 1. Rows 1 to 25 give page 0, and a
                // missing client gives 0 - 1 = -1, which Math.Max raises to 0.
                return Math.Max(0, (int)Math.Ceiling((decimal)lngMandantID / (decimal)pageSize) - 1);
            }
        }

        /// <summary>
        /// Höchsten Buchungsdatum für anzumeldeten Mandant bekommen. 
        /// </summary>
        /// <param name="securityUser">Aktuell angemeldeten Benutzer.</param>
        public DateTime? GetHighestBuchungsdatum(SecurityUser securityUser)
        {
            DateTime? maxDateTime;
            using (var context = new ELNOVANDbContext())
            {
                // Takes the latest Buchungsdatum among the current client's bookings with no
                // DeleteTS; the client comes from securityUser, not from a parameter.
                maxDateTime = context.Buchungs.Where(b => b.MandantID == securityUser.CurrentMandantID && b.DeleteTS == null).Max(b => b.Buchungsdatum);
                // A value is returned as is; otherwise control falls through to the null below.
                if (maxDateTime.HasValue)
                    return maxDateTime.Value;
            }

            return null;
        }

        /// <summary>
        /// Speichere die Beziehung zwischen Benutzern und Mandanten.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="userIds">Gültige Benutzer-Ids.</param>
        private void SaveUserAssociations(Mandant mandant, List<Guid> userIds)
        {
            // Replaces the client's user links with exactly the given IDs. The client row must
            // already be saved, because Single throws if it is missing.
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    // Persist
                    Mandant dbMandant = context.Mandants.Include("Users")
                                                        .Single(m => m.MandantID == mandant.MandantID);

                    // Marking the freshly loaded client Modified makes SaveChanges also write its
                    // columns back, using the values just read.
                    context.Entry(dbMandant).State = EntityState.Modified;
                    // Contains becomes an SQL IN list. IDs with no user row are left out, and
                    // duplicate IDs still yield each user once.
                    var users = context.Users.Where(r => userIds.Contains(r.UserID)).ToList();
                    // Clear followed by Add makes the result a replacement: users linked before
                    // but missing from userIds lose their link. An empty list removes all user
                    // links.
                    dbMandant.Users.Clear();
                    foreach (User user in users)
                    {
                        dbMandant.Users.Add(user);
                    }

                    // Writes the link deletions and insertions and the client update in one save.
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    // Logged with message and stack trace, then rethrown, so CreateMandant and
                    // UpdateMandant stop before the group step.
                    Log.ErrorFormat("Exception occured while SaveUserAssociations. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Speichere die Beziehung zwischen Benutzergruppe und Mandanten.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="userGroupIds">Gültige Benutzergruppen-Ids.</param>
        private void SaveUserGroupAssociations(Mandant mandant, List<Guid> userGroupIds)
        {
            // Same replace-all logic as SaveUserAssociations, applied to the client's group links.
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    // Persist
                    Mandant dbMandant = context.Mandants.Include("UserGroups")
                                                        .Single(m => m.MandantID == mandant.MandantID);

                    context.Entry(dbMandant).State = EntityState.Modified;
                    // Unknown group IDs are skipped silently and duplicates collapse into one
                    // link.
                    var userGroups = context.UserGroups.Where(r => userGroupIds.Contains(r.UserGroupId)).ToList();
                    // An empty ID list leaves the client with no group links at all.
                    dbMandant.UserGroups.Clear();
                    foreach (UserGroup userGroup in userGroups)
                    {
                        dbMandant.UserGroups.Add(userGroup);
                    }

                    // One save for all group link changes.
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveUserGroupAssociations. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Speichere die Beziehung zwischen Benutzern und Mandanten.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="userIds">Gültige Benutzer-Ids.</param>
        private async Task SaveUserAssociationsAsync(Mandant mandant, List<Guid> userIds)
        {
            // Asynchronous form of SaveUserAssociations: reload, clear, re-add, save, with the
            // same replace semantics.
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    // Persist
                    Mandant dbMandant = await context.Mandants.Include("Users")
                                                              .SingleAsync(m => m.MandantID == mandant.MandantID);

                    context.Entry(dbMandant).State = EntityState.Modified;
                    // Users are read in one awaited IN query; unknown IDs drop out.
                    var users = await context.Users.Where(r => userIds.Contains(r.UserID)).ToListAsync();
                    dbMandant.Users.Clear();
                    foreach (User user in users)
                    {
                        dbMandant.Users.Add(user);
                    }

                    // Link rows are written in a single awaited save.
                    await context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveUserAssociations. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Speichere die Beziehung zwischen Benutzergruppe und Mandanten.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="userGroupIds">Gültige Benutzergruppen-Ids.</param>
        private async Task SaveUserGroupAssociationsAsync(Mandant mandant, List<Guid> userGroupIds)
        {
            // Asynchronous form of SaveUserGroupAssociations with the same replace-all behaviour.
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    // Persist
                    Mandant dbMandant = await context.Mandants.Include("UserGroups")
                                                              .SingleAsync(m => m.MandantID == mandant.MandantID);

                    context.Entry(dbMandant).State = EntityState.Modified;
                    // Groups matching the IDs are fetched in one IN query.
                    var userGroups = await context.UserGroups.Where(r => userGroupIds.Contains(r.UserGroupId)).ToListAsync();
                    dbMandant.UserGroups.Clear();
                    foreach (UserGroup userGroup in userGroups)
                    {
                        dbMandant.UserGroups.Add(userGroup);
                    }

                    // Commits the rebuilt group links.
                    await context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveUserGroupAssociations. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Beziehungen zwischen Benutzern und Mandanten ermitteln.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="user">Aktuell angemeldeter Benutzer.</param>
        /// <returns>Liste von Benutzer-Ids die relevant sind.</returns>
        private List<Guid> GetUserIds(Mandant mandant, User user)
        {
            // Copies the IDs of the users currently on the client object; the caller clears that
            // collection afterwards.
            var userIds = new List<Guid>();
            mandant.Users.ToList().ForEach(u => userIds.Add(u.UserID));

            // The acting user is also linked when not already in the list and RoleCheck.Access
            // does not grant its RolesMember ADMIN_MGT or USERADMINISTRATION. Example: a user
            // without those roles who creates a client is linked to it automatically. A null user
            // adds nothing.
            if (user != null && !userIds.Contains(user.UserID) &&
                !RoleCheck.Access(user.RolesMember, Role.ADMIN_MGT, Role.USERADMINISTRATION))
            {
                userIds.Add(user.UserID);
            }

            return userIds;
        }

        /// <summary>
        /// Beziehungen zwischen Benutzergruppe und Mandanten ermitteln.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <returns>Liste von Benutzergruppen-Ids die relevant sind.</returns>
        private List<Guid> GetUserGroupIds(Mandant mandant)
        {
            // Group IDs are taken from the object only; the acting user's groups are not added.
            var userGroupIds = new List<Guid>();
            mandant.UserGroups.ToList().ForEach(u => userGroupIds.Add(u.UserGroupId));

            return userGroupIds;
        }

        /// <summary>
        /// Merge nominal accounts.
        /// </summary>
        /// <param name="newNominalAccounts">New nominal accounts.</param>
        /// <param name="securityUser">Current security user.</param>
        /// <param name="mandant">Mandant.</param>
        /// <param name="order">Indicates which field should be updated.</param>
        /// <returns>Empty string, if no error occured.</returns>
        public string MergeNominalAccounts(DataTable newNominalAccounts, List<WinBizVatCode> vatCodes, SecurityUser securityUser, Mandant mandant, int order)
        {
            // Reconciles the client's nominal accounts with an imported table in three steps:
            // update matching rows, insert new ones, then soft-delete or remove stored rows
            // missing from the import.
            try
            {
                // One timestamp serves for every create, update and delete stamp of this merge, so
                // all rows touched together carry the same time.
                DateTime now = System.DateTime.Now;
                using (var context = new ELNOVANDbContext())
                {
                    // Get persisted data
                    var persistedNominalAccounts = context.Sachkontos.Where(s => s.MandantID == securityUser.CurrentMandantID)
                                                                     .Where(s => s.DeleteTS == null).ToList();

                    foreach (DataRow newNominalAccount in newNominalAccounts.Rows)
                    {
                        string sachkontoNr = newNominalAccount["SachkontoNr"].ToString();
                        // Rows whose number fails IsDecimal are skipped entirely, neither updated
                        // nor inserted. The deletion pass below searches the DataTable directly,
                        // though, so a stored account with that same number is not deleted.
                        if (sachkontoNr.IsDecimal())
                        {
                            // Deferred query over the loaded list with exact, case-sensitive
                            // matching. Several stored rows with the same number are all updated.
                            var sachkontos = persistedNominalAccounts.Where(x => x.SachkontoNr.Equals(sachkontoNr));
                            // These four import values identify the VAT code; they are read once
                            // per row and shared by the update and insert branches.
                            decimal tvaTx = newNominalAccount["TvaTx"].GetDecimal();
                            int tvaAbn = newNominalAccount["TvaAbn"].GetInt32();
                            bool tvaMod = Convert.ToBoolean(newNominalAccount["TvaMod"]);
                            string vtCode = newNominalAccount["VtCode"].ToString();
                            // Count() runs the deferred Where, and the foreach below runs it again
                            // over the same in-memory list.
                            if (sachkontos.Count() > 0)
                            {
                                foreach (var sachkonto in sachkontos)
                                {
                                    // GetString receives string.Empty as its fallback, and the
                                    // text is cut to 100 characters, the size used for account
                                    // descriptions.
                                    sachkonto.Description = newNominalAccount["Description"].GetString(string.Empty).GetStringMaxLength(100);
                                    sachkonto.VatTyp = newNominalAccount["VatTyp"].GetInt32();
                                    // Aktiv is overwritten only when bit 2 of order is set as
                                    // IsBitSet counts. The cost-unit and VAT merges use bits 4 and
                                    // 6 of the same flags, so one order value steers all three
                                    // imports.
                                    if (order.IsBitSet(2))
                                    {
                                        sachkonto.Aktiv = Convert.ToBoolean(newNominalAccount["Aktiv"]);
                                    }
                                    // An empty cell becomes null rather than an empty string; a
                                    // value is cut to 10 characters.
                                    sachkonto.DefaultKostenkontoNr = (string.IsNullOrEmpty(newNominalAccount["DefaultKostenkontoNr"].ToString()) ? null : newNominalAccount["DefaultKostenkontoNr"].ToString()).GetStringMaxLength(10);
                                    // Takes the first VAT code whose Art, Satz, Mod and VtCode all
                                    // match the import row. Sorting by Code first makes the lowest
                                    // code win when several match, and no match leaves the field
                                    // null.
                                    sachkonto.DefaultSteuerCode = vatCodes.OrderBy(v => v.Code).FirstOrDefault(v => v.Art == tvaAbn && v.Satz == tvaTx && v.Mod == tvaMod && v.VtCode == vtCode)?.Code;

                                    // Entry() runs change detection by default, so the row counts
                                    // as Modified only if a value really changed. Reimporting
                                    // identical data leaves UpdateTS and UpdateUser untouched.
                                    if (context.Entry(sachkonto).State == EntityState.Modified)
                                    {
                                        sachkonto.UpdateTS = now;
                                        sachkonto.UpdateUser = securityUser.UserName;
                                    }
                                }
                            }
                            else
                            {
                                // New accounts always take Aktiv from the import, whatever the
                                // order bits.
                                Sachkonto sachkonto = new Sachkonto()
                                {
                                    SachkontoID = Guid.NewGuid(),
                                    MandantID = securityUser.CurrentMandantID,
                                    SachkontoNr = sachkontoNr,
                                    Description = newNominalAccount["Description"].GetString(string.Empty).GetStringMaxLength(100),
                                    VatTyp = newNominalAccount["VatTyp"].GetInt32(),
                                    Aktiv = Convert.ToBoolean(newNominalAccount["Aktiv"]),
                                    DefaultKostenkontoNr = (string.IsNullOrEmpty(newNominalAccount["DefaultKostenkontoNr"].ToString()) ? null : newNominalAccount["DefaultKostenkontoNr"].ToString()).GetStringMaxLength(10),
                                    DefaultSteuerCode = vatCodes.OrderBy(v => v.Code).FirstOrDefault(v => v.Art == tvaAbn && v.Satz == tvaTx && v.Mod == tvaMod && v.VtCode == vtCode)?.Code,
                                    CreateTS = now,
                                    CreateUser = securityUser.UserName
                                };

                                context.Sachkontos.Add(sachkonto);
                            }
                        }
                    }

                    // The first save commits all updates and inserts before the deletion pass
                    // begins.
                    context.SaveChanges();

                    // Loops only over the rows loaded at the start, so accounts inserted above are
                    // never candidates for deletion.
                    foreach (var persistedNominalAccount in persistedNominalAccounts)
                    {
                        string key = persistedNominalAccount.SachkontoNr.ToString();
                        // DataTable.Select needs single quotes doubled inside a literal. Example:
                        // key A'B gives the filter SachkontoNr = 'A''B'.
                        string criteria = $"SachkontoNr = '{key.Replace("'", "''")}'";
                        if (newNominalAccounts.Select(criteria).Count() == 0)
                        {
                            // Replicable clients keep a marked row with DeleteTS and DeleteUser;
                            // others lose it outright. Either way the next merge does not see it,
                            // since only rows with DeleteTS null are loaded.
                            if (mandant.Replicable)
                            {
                                // Mark as deleted
                                persistedNominalAccount.DeleteTS = now;
                                persistedNominalAccount.DeleteUser = securityUser.UserName;
                            }
                            else
                            {
                                context.Sachkontos.Remove(persistedNominalAccount);
                            }
                        }
                    }

                    // Second save for the deletions; a failure here leaves the first save's
                    // updates and inserts in place.
                    context.SaveChanges();
                }

                // Success is an empty string; errors are not returned as text but logged and
                // rethrown.
                return string.Empty;
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Exception occured while MergeNominalAccounts. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Merge cost units.
        /// </summary>
        /// <param name="newCostUnits">New cost units.</param>
        /// <param name="securityUser">Current security user.</param>
        /// <param name="mandant">Mandant.</param>
        /// <param name="order">Indicates which field should be updated.</param>
        /// <returns>Empty string, if no error occured.</returns>
        public string MergeCostUnits(DataTable newCostUnits, SecurityUser securityUser, Mandant mandant, int order)
        {
            // Same three-step merge as MergeNominalAccounts for cost units, but without a numeric
            // check on the key, so every import row is updated or inserted.
            try
            {
                // Single timestamp shared by all stamps of this merge.
                DateTime now = System.DateTime.Now;
                using (var context = new ELNOVANDbContext())
                {
                    // Get persisted data
                    var persistedCostUnits = context.Kostenkontos.Where(s => s.MandantID == securityUser.CurrentMandantID)
                                                                     .Where(s => s.DeleteTS == null).ToList();

                    foreach (DataRow newCostUnit in newCostUnits.Rows)
                    {
                        string kostenkontoNr = newCostUnit["KostenkontoNr"].ToString();
                        // Exact, case-sensitive match on KostenkontoNr; duplicates in storage are
                        // all updated.
                        var kostenkontos = persistedCostUnits.Where(x => x.KostenkontoNr.Equals(kostenkontoNr));

                        if (kostenkontos.Count() > 0)
                        {
                            foreach (var kostenkonto in kostenkontos)
                            {
                                // Description is cut to 100 characters with string.Empty as
                                // fallback for GetString.
                                kostenkonto.Description = newCostUnit["Description"].GetString(string.Empty).GetStringMaxLength(100);
                                // Aktiv follows the import only when bit 4 of order is set.
                                if (order.IsBitSet(4))
                                {
                                    kostenkonto.Aktiv = Convert.ToBoolean(newCostUnit["Aktiv"]);
                                }
                                // Stamps are set only if change detection finds a real change.
                                if (context.Entry(kostenkonto).State == EntityState.Modified)
                                {
                                    kostenkonto.UpdateTS = now;
                                    kostenkonto.UpdateUser = securityUser.UserName;
                                }
                            }
                        }
                        else
                        {
                            // New cost units take Aktiv from the import regardless of order.
                            Kostenkonto kostenkonto = new Kostenkonto()
                            {
                                KostenkontoID = Guid.NewGuid(),
                                MandantID = securityUser.CurrentMandantID,
                                KostenkontoNr = kostenkontoNr,
                                Description = newCostUnit["Description"].GetString(string.Empty).GetStringMaxLength(100),
                                Aktiv = Convert.ToBoolean(newCostUnit["Aktiv"]),
                                CreateTS = now,
                                CreateUser = securityUser.UserName,
                            };
                            context.Kostenkontos.Add(kostenkonto);
                        }
                    }

                    // Commits updates and inserts before the deletion pass.
                    context.SaveChanges();

                    foreach (var persistedCostUnit in persistedCostUnits)
                    {
                        string key = persistedCostUnit.KostenkontoNr.ToString();
                        // Quotes in the key are doubled for the DataTable.Select expression.
                        string criteria = $"KostenkontoNr = '{key.Replace("'", "''")}'";
                        if (newCostUnits.Select(criteria).Count() == 0)
                        {
                            // Soft delete for replicable clients, physical removal otherwise.
                            if (mandant.Replicable)
                            {
                                // Mark as deleted
                                persistedCostUnit.DeleteTS = now;
                                persistedCostUnit.DeleteUser = securityUser.UserName;
                            }
                            else
                            {
                                context.Kostenkontos.Remove(persistedCostUnit);
                            }
                        }
                    }

                    // Second save commits the deletions.
                    context.SaveChanges();
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Exception occured while MergeCostUnits. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Merge vat codes.
        /// </summary>
        /// <param name="newVatCodes">New vat codes.</param>
        /// <param name="securityUser">Current security user.</param>
        /// <param name="mandant">Mandant.</param>
        /// <returns>Empty string, if no error occured.</returns>
        public string MergeVatCodes(DataTable newVatCodes, SecurityUser securityUser, Mandant mandant, int order)
        {
            // Merges imported VAT codes into Mehrwertsteuer rows in the same three steps. Unlike
            // the other two merges, the deletion pass skips stored rows without a code.
            try
            {
                DateTime now = System.DateTime.Now;
                using (var context = new ELNOVANDbContext())
                {
                    // Get persisted data
                    var persistedVatCodes = context.Mehrwertsteuers.Where(s => s.MandantID == securityUser.CurrentMandantID)
                                                                   .Where(s => s.DeleteTS == null).ToList();

                    foreach (DataRow newVatCode in newVatCodes.Rows)
                    {
                        // An empty or whitespace Description falls back to DescriptionDefault.
                        string descrition = newVatCode["Description"].GetString(string.Empty);
                        if (string.IsNullOrWhiteSpace(descrition))
                            descrition = newVatCode["DescriptionDefault"].GetString(string.Empty);

                        string code = newVatCode["Code"].ToString();
                        // Matching is by exact Code equality on the loaded active rows, and the
                        // result is materialized once.
                        var vatCodes = persistedVatCodes.Where(x => x.Code == code).ToList();

                        if (vatCodes.Any())
                        {
                            foreach (Mehrwertsteuer vatCode in vatCodes)
                            {
                                // Description is cut to 60 characters and Code to 10.
                                vatCode.Description = descrition.GetStringMaxLength(60);
                                vatCode.Code = newVatCode["Code"].GetString(string.Empty).GetStringMaxLength(10);
                                vatCode.Art = newVatCode["Art"].GetInt32();
                                vatCode.Satz = newVatCode["Satz"].GetDecimal();
                                // Urprodukt is filled from the import's Mod column.
                                vatCode.Urprodukt = Convert.ToBoolean(newVatCode["Mod"]);
                                // Aktiv follows the import only when bit 6 of order is set.
                                if (order.IsBitSet(6))
                                {
                                    vatCode.Aktiv = Convert.ToBoolean(newVatCode["Aktiv"]);
                                }
                                // UpdateTS and UpdateUser are set only when the row really
                                // changed.
                                if (context.Entry(vatCode).State == EntityState.Modified)
                                {
                                    vatCode.UpdateTS = now;
                                    vatCode.UpdateUser = securityUser.UserName;
                                }
                            }
                        }
                        else
                        {
                            // New codes take every field from the import, including Aktiv.
                            Mehrwertsteuer vatCode = new Mehrwertsteuer()
                            {
                                MehrwertsteuerID = Guid.NewGuid(),
                                MandantID = securityUser.CurrentMandantID,
                                Description = descrition.GetStringMaxLength(60),
                                Art = newVatCode["Art"].GetInt32(),
                                Code = newVatCode["Code"].GetString(string.Empty).GetStringMaxLength(10),
                                Satz = newVatCode["Satz"].GetDecimal(),
                                Urprodukt = Convert.ToBoolean(newVatCode["Mod"]),
                                Aktiv = Convert.ToBoolean(newVatCode["Aktiv"]),
                                CreateTS = now,
                                CreateUser = securityUser.UserName,
                            };
                            context.Mehrwertsteuers.Add(vatCode);
                        }
                    }

                    // Updates and inserts are committed first.
                    context.SaveChanges();

                    foreach (var persistedVatCode in persistedVatCodes)
                    {
                        string key = persistedVatCode.Code;

                        // A stored code that is null or empty is never removed or marked, because
                        // no filter can be built for it.
                        if (!string.IsNullOrEmpty(key))
                        {
                            // Single quotes are doubled for the DataTable expression, as in the
                            // other merges.
                            string criteria = "Code = '" + key.Replace("'", "''") + "'";
                            if (!newVatCodes.Select(criteria).Any())
                            {

                                context.Mehrwertsteuers.Attach(persistedVatCode);

                                // Replicable clients get DeleteTS and DeleteUser set; others lose
                                // the row.
                                if (mandant.Replicable)
                                {
                                    // Mark as deleted
                                    persistedVatCode.DeleteTS = now;
                                    persistedVatCode.DeleteUser = securityUser.UserName;
                                }
                                else
                                {
                                    context.Mehrwertsteuers.Remove(persistedVatCode);
                                }
                            }
                        }

                    }

                    // Commits the deletions in a second save.
                    context.SaveChanges();
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Exception occured while MergeVatCodes. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Create a new mandant setting.
        /// </summary>
        /// <param name="mandantSetting">Datensatz Mandant Setting.</param>
        public void CreateMandantSetting(MandantSetting mandantSetting)
        {
            // Inserts the given setting as a new row; the caller supplies its key, year and
            // values.
            using (var context = new ELNOVANDbContext())
            {
                context.MandantSettings.Add(mandantSetting);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Asynchronous insert of one setting; a duplicate key is not checked here.
        /// </summary>
        public async Task CreateMandantSettingAsync(MandantSetting mandantSetting)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.MandantSettings.Add(mandantSetting);
                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Speichere Änderungen in  einen Mandanten.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="user">Zugewiesener Benutzer des Mandanten.</param>
        public void UpdateMandant(Mandant mandant, User user)
        {
            // Link IDs are captured before the clear; the acting user may be added as in
            // CreateMandant.
            var userIds = GetUserIds(mandant, user);
            var userGroupIds = GetUserGroupIds(mandant);

            // Clearing before Attach keeps the users and groups out of this context, so the client
            // update touches only the client row.
            mandant.Users.Clear();
            mandant.UserGroups.Clear();

            using (var context = new ELNOVANDbContext())
            {
                // Attach plus Modified writes every mapped column from the passed object. Fields
                // left at their default on it overwrite the stored values.
                context.Mandants.Attach(mandant);
                context.Entry(mandant).State = EntityState.Modified;

                context.SaveChanges();
            }

            // Links are then replaced in separate contexts, users before groups.
            SaveUserAssociations(mandant, userIds);
            SaveUserGroupAssociations(mandant, userGroupIds);
        }

        /// <summary>
        /// Speichere Änderungen in  einen Mandanten.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        /// <param name="user">Zugewiesener Benutzer des Mandanten.</param>
        public async Task UpdateMandantAsync(Mandant mandant, User user)
        {
            // Async update with the same order: capture IDs, clear, save the client, then rebuild
            // links.
            var userIds = GetUserIds(mandant, user);
            var userGroupIds = GetUserGroupIds(mandant);

            mandant.Users.Clear();
            mandant.UserGroups.Clear();

            using (var context = new ELNOVANDbContext())
            {
                // Every column is written from the detached object.
                context.Mandants.Attach(mandant);
                context.Entry(mandant).State = EntityState.Modified;

                await context.SaveChangesAsync();
            }

            // User links are replaced before group links; a failure in either leaves the client
            // update already committed.
            await SaveUserAssociationsAsync(mandant, userIds);
            await SaveUserGroupAssociationsAsync(mandant, userGroupIds);
        }

        /// <summary>
        /// Speichere Änderungen in den DEMO-Mandanten.
        /// </summary>
        /// <param name="mandant">Datensatz des Mandanten.</param>
        public void UpdateDemoMandant(Mandant mandant)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Unlike UpdateMandant, the user and group collections are neither cleared nor
                // rewritten; only the client's columns are written.
                context.Mandants.Attach(mandant);
                context.Entry(mandant).State = EntityState.Modified;

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Ermittle einen bestimmten Mandant mit IsDemoMandant = true.
        /// </summary>
        /// <param name="securityUser">Inhaltet Mandant-ID und Benutzer-ID.</param>
        /// <returns>Datensatz des Demo-Mandanten</returns>
        public Mandant GetDemoMandant(SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Returns the first demo client linked directly to the user; group links and
                // DeleteTS are not checked. With several matches, the database's order decides.
                var demoMandant = context.Mandants.FirstOrDefault(m => m.Users.Any(u => u.UserID == securityUser.UserID) && m.IsDemoMandant == true);

                return demoMandant;
            }
        }

        /// <summary>
        /// Ermittle alle Demo-Mandanten.
        /// </summary>
        public List<Mandant> GetAllDemoMandantByCreationDate(DateTime maxCreationDate)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Strictly earlier than maxCreationDate and not soft-deleted. A client created
                // exactly at that instant is excluded.
                return context.Mandants.Where(m => m.IsDemoMandant == true && m.CreateTS < maxCreationDate && m.DeleteTS == null).ToList();
            }
        }

        /// <summary>
        /// Speichere Änderungen eine Mandantsetting.
        /// </summary>
        /// <param name="mandantSetting">Datensatz einer Mandantsetting.</param>
        public void UpdateMandantSetting(MandantSetting mandantSetting)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Writes every column of the detached setting, so its key and year are taken from
                // the passed object as well.
                context.MandantSettings.Attach(mandantSetting);
                context.Entry(mandantSetting).State = EntityState.Modified;

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Asynchronous full overwrite of one setting row.
        /// </summary>
        public async Task UpdateMandantSettingAsync(MandantSetting mandantSetting)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.MandantSettings.Attach(mandantSetting);
                context.Entry(mandantSetting).State = EntityState.Modified;

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Lösche eine Mandant-Setting aus der Datenbank.
        /// </summary>
        /// <param name="mandantSetting">Datensatz der Mandantsetting.</param>
        public void RemoveMandantSetting(MandantSetting mandantSetting)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Remove already marks the attached entity Deleted, and the explicit state keeps
                // it so. The save issues a physical DELETE.
                context.MandantSettings.Attach(mandantSetting);
                context.MandantSettings.Remove(mandantSetting);
                context.Entry(mandantSetting).State = EntityState.Deleted;

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Asynchronous physical delete of one setting; the row must still exist, or the save
        /// fails.
        /// </summary>
        public async Task RemoveMandantSettingAsync(MandantSetting mandantSetting)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.MandantSettings.Attach(mandantSetting);
                context.MandantSettings.Remove(mandantSetting);
                context.Entry(mandantSetting).State = EntityState.Deleted;

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Erhalten die Liste von MandantSetting, im Falle Mandant-ID hat den Wert 7ecc1173-f299-49c1-a951-c0a2f3cadab6.
        /// </summary>
        /// <param name="securityUser">Inhaltet die Mandant-ID und Benutzer-ID.</param>
        /// <param name="year">Jahr der zu ermittelnden Einstellungen.</param>
        /// <returns>Liste der Mandant-Einstellungen.</returns>
        public List<MandantSetting> GetMandantSettings(SecurityUser securityUser, int? year)
        {
            using (var context = new ELNOVANDbContext())
            {
                // With a year, only entries for exactly that Jahr are returned. Without one,
                // entries with Jahr 0 are returned together with those for
                // securityUser.CurrentYear. Soft-deleted rows are excluded in both cases.
                if (year.HasValue)
                {
                    // Alle Mandanten außer CLONE_Mandant
                    return context.MandantSettings.Where(m => m.MandantID == securityUser.CurrentMandantID &&
                                                              m.Jahr == year && m.DeleteTS == null).ToList();
                }
                else
                {
                    // CLONE_Mandant
                    return context.MandantSettings.Where(m => m.MandantID == securityUser.CurrentMandantID &&
                                                              (m.Jahr == 0 || m.Jahr == securityUser.CurrentYear) && m.DeleteTS == null).ToList();
                }
            }
        }

        /// <summary>
        /// Same year selection as GetMandantSettings, awaited.
        /// </summary>
        public async Task<List<MandantSetting>> GetMandantSettingsAsync(SecurityUser securityUser, int? year)
        {
            using (var context = new ELNOVANDbContext())
            {
                if (year.HasValue)
                {
                    // Alle Mandanten außer CLONE_Mandant
                    return await context.MandantSettings.Where(m => m.MandantID == securityUser.CurrentMandantID &&
                                                                    m.Jahr == year && m.DeleteTS == null).ToListAsync();
                }
                else
                {
                    // CLONE_Mandant
                    return await context.MandantSettings.Where(m => m.MandantID == securityUser.CurrentMandantID &&
                                                                    (m.Jahr == 0 || m.Jahr == securityUser.CurrentYear) && m.DeleteTS == null).ToListAsync();
                }
            }
        }

        /// <summary>
        /// Returns every setting of the current client, any year and including soft-deleted ones.
        /// </summary>
        public List<MandantSetting> GetMandantSettingsAll(SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.MandantSettings.Where(m => m.MandantID == securityUser.CurrentMandantID).ToList();
            }
        }

        /// <summary>
        /// Asynchronous form: all years, deleted rows included.
        /// </summary>
        public async Task<List<MandantSetting>> GetMandantSettingsAllAsync(SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.MandantSettings.Where(m => m.MandantID == securityUser.CurrentMandantID).ToListAsync();
            }
        }

        /// <summary>
        /// Erhalten die spezifische Mandant-Setting, im Falle Mandant-ID hat den Wert 7ecc1173-f299-49c1-a951-c0a2f3cadab6.
        /// </summary>
        /// <param name="securityUser">Inhaltet die Mandant-ID und Benutzer-ID.</param>
        /// <param name="currentMandantID">Mandant-Id der aktuell angemeldeten Benutzer.</param>
        /// <param name="settingName">Gesuchte Mandant-Einstellung.</param>
        /// <param name="year">Jahr der zu ermittelnden Einstellungen.</param>
        /// <returns>Mandant-Einstellung.</returns>
        public MandantSetting GetMandantSetting(SecurityUser securityUser, Guid currentMandantID, string settingName, int? year)
        {
            using (var context = new ELNOVANDbContext())
            {
                // SingleOrDefault throws when more than one row matches. Without a year, a key
                // stored both under Jahr 0 and under the current year counts as two matches. The
                // client comes from currentMandantID, while securityUser supplies only the year.
                if (year.HasValue)
                {
                    // Alle Mandanten außer CLONE_Mandant
                    return context.MandantSettings.SingleOrDefault(m => m.MandantID == currentMandantID &&
                                                               m.Key == settingName && m.Jahr == year && m.DeleteTS == null);
                }
                else
                {
                    // CLONE_Mandant
                    return context.MandantSettings.SingleOrDefault(m => m.MandantID == currentMandantID &&
                                                               m.Key == settingName &&
                                                               (m.Jahr == 0 || m.Jahr == securityUser.CurrentYear) && m.DeleteTS == null);
                }
            }
        }

        /// <summary>
        /// Async lookup with the same year rule and the same exception on several matches.
        /// </summary>
        public async Task<MandantSetting> GetMandantSettingAsync(SecurityUser securityUser, Guid currentMandantID, string settingName, int? year)
        {
            using (var context = new ELNOVANDbContext())
            {
                if (year.HasValue)
                {
                    // Alle Mandanten außer CLONE_Mandant
                    return await context.MandantSettings.SingleOrDefaultAsync(m => m.MandantID == currentMandantID &&
                                                                                   m.Key == settingName && m.Jahr == year && m.DeleteTS == null);
                }
                else
                {
                    // CLONE_Mandant
                    return await context.MandantSettings.SingleOrDefaultAsync(m => m.MandantID == currentMandantID &&
                                                                                   m.Key == settingName &&
                                                                                  (m.Jahr == 0 || m.Jahr == securityUser.CurrentYear) && m.DeleteTS == null);
                }
            }
        }


        /// <summary>
        /// Delete mandant settings specific for a year.
        /// </summary>
        /// <param name="mandantId">Mandant Id.</param>
        /// <param name="yearToDelete">Year to delete.</param>
        /// <param name="keys">Keys of settings to delete.</param>
        /// <returns>Number of records deleted.</returns>
        public async Task<int> DeleteMandantSettingsAsync(Guid mandantId, int yearToDelete, List<string> keys)
        {
            Log.Debug($"DeleteMandantSettingsAsync => Started. MandantId: {mandantId}, Year to delete: {yearToDelete}");
            using (var context = new ELNOVANDbContext())
            {
                // DeleteAsync builds one batch DELETE, and keys becomes an IN list. An empty key
                // list deletes nothing. Soft-deleted rows of that year are deleted too.
                var itemsDeleted = await context.MandantSettings
                                                .Where(b => 
                                                    b.MandantID == mandantId &&
                                                    b.Jahr == yearToDelete &&
                                                    keys.Contains(b.Key))
                                                .DeleteAsync();

                Log.Debug($"DeleteMandantSettingsAsync => Finished. Number of items deleted: {itemsDeleted}, MandantId: {mandantId}, Year to delete: {yearToDelete}");

                // The count is the number of rows the DELETE statement reported as affected.
                return itemsDeleted;
            }
        }

        /// <summary>
        /// Holt den aktuellen Version der Datenbank.
        /// </summary>
        /// <returns></returns>
        public string GetDatabaseVersion()
        {
            using (var context = new ELNOVANDbContext())
            {
                // Höchste Version der Database ausfindig machen
                AppVersion dbVersion = context.AppVersion.OrderByDescending(a => a.Version).FirstOrDefault();

                // Returns null when the AppVersion table is empty.
                return dbVersion != null ? dbVersion.Version : null;
            }
        }

        #region Private methods
        /// <summary>
        /// Shared filter builder for the client list. It returns an untracked, unexecuted query
        /// tied to the caller's context, which must still be open when the query runs.
        /// </summary>
        private static IQueryable<Mandant> GetMandantQueryable(Guid? officeID, Guid? userID, bool? onlyDeleted, string searchPattern,
                                                               Role? filterRole, User filterUser, bool showUnassociatedUsers, bool showOnlyAssignedToMe, ELNOVANDbContext context)
        {
            // The base set depends on the IDs given: neither gives all clients, office only gives
            // that office, and a user gives the clients linked to that user. With a user, officeID
            // is ignored.
            IQueryable<Mandant> mandants = null;
            if (!officeID.HasValue && !userID.HasValue)
            {
                mandants = context.Mandants;
            }

            if (officeID.HasValue && !userID.HasValue)
            {
                mandants = context.Mandants.Where(m => m.OfficeID == officeID.Value);
            }

            if (userID.HasValue)
            {
                // The user's group IDs are fetched in a separate query first and inlined into the
                // main one. A client is then listed if the user is linked directly or through one
                // of these groups.
                var userGroupIds = context.UserGroups.Where(ug => ug.Users.Any(u => u.UserID == userID)).Select(u => u.UserGroupId).ToList();
                mandants = context.Mandants.Where(m => m.Users.Any(u => u.UserID == userID) ||
                                                       m.UserGroups.Any(ug => userGroupIds.Any(id => id == ug.UserGroupId)));
            }

            // Matches the number as a prefix, or description, postal code or city as a substring.
            // Description and city are lowered on both sides. Example: "12" matches number 1234
            // and any Plz containing 12.
            if (!string.IsNullOrEmpty(searchPattern))
            {
                mandants = mandants.Where(m => m.MandantNumber.ToString().StartsWith(searchPattern) ||
                                               m.Description.ToLower().Contains(searchPattern.ToLower()) ||
                                               m.Plz.ToString().Contains(searchPattern.ToLower()) ||
                                               m.Ort.ToLower().Contains(searchPattern.ToLower()));
            }

            if (filterRole.HasValue)
            {
                // Compares RolesMember with the role value by exact equality, and only for users
                // linked directly.
                mandants = mandants.Where(m => m.Users.Any(u => u.RolesMember == (int)filterRole));
            }

            if (filterUser != null)
            {
                // Keeps clients directly linked to filterUser; group links are not considered.
                mandants = mandants.Where(m => m.Users.Any(u => u.UserID == filterUser.UserID));
            }

            if (showUnassociatedUsers)
            {
                // Keeps clients without direct user links, even when groups are linked.
                mandants = mandants.Where(m => m.Users.Count == 0);
            }

            if (showOnlyAssignedToMe)
            {
                if (userID.HasValue)
                {
                    // All is true for an empty collection, so clients without users pass as well
                    // as those whose only linked user is the given one.
                    mandants = mandants.Where(m => m.Users.All(u => u.UserID == userID));
                }
                else
                {
                    // Without a userID, only clients with no users, or whose users all have the
                    // empty GUID, pass.
                    mandants = mandants.Where(m => m.Users.All(u => u.UserID == Guid.Empty));
                }
            }

            // A null onlyDeleted applies no filter. True keeps clients with a DeleteUser, false
            // those without; DeleteTS is not consulted.
            if (onlyDeleted.HasValue)
            {
                if (onlyDeleted.Value)
                {
                    mandants = mandants.Where(m => m.DeleteUser != null);
                }
                else
                {
                    mandants = mandants.Where(m => m.DeleteUser == null);
                }
            }

            return mandants;
        }

        /// <summary>
        /// Prüfen ob die Mandanten-Neuummer bereits vorhanden ist.
        /// </summary>
        /// <param name="securityUser">Inhaltet Mandant-ID und Benutzer-ID.</param>
        /// <param name="mandantNumber">Zu prüfende Mandanten-Neuummer.</param>
        /// <returns>TRUE falls die Mandant-Nr nicht vorhanden, ansonsten FALSE.</returns>
        public async Task<bool> IsNewMandantNumberAsync(SecurityUser securityUser, int mandantNumber)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // Select all mandants with the same mandantnumber
                return !(await context.Mandants.AnyAsync(m => m.MandantNumber == mandantNumber && m.DeleteTS == null && m.OfficeID == securityUser.OfficeID));
            }
        }
        #endregion
    }
}

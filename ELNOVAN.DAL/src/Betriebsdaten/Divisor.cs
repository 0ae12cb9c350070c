/*
 * Reads, copies and deletes Divisor rows of one mandant, mostly scoped to one business year. Each
 * method opens its own ELNOVANDbContext and disposes it before returning, so calls share no
 * tracked entities. The only shared state is the static logger and the fixed
 * GeneralInformationDivisors list of type codes. Reads filter out soft-deleted rows (DeleteTS set)
 * except in GetVeryAllDivisorAsync and HasDataAsync. The delete methods remove rows physically
 * with EntityFramework.Extensions' set-based DeleteAsync, which issues the delete on the server
 * without loading the entities.
 */
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.DAL.Base;
using EntityFramework.Extensions;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace ELNOVAN.DAL.Betriebsdaten
{
    /// <summary>
    /// Divisor entities are read through context.Divisors directly or through the GetDbSet override
    /// at the end, and inserted through the inherited InsertAsync.
    /// </summary>
    public class Divisor : DalBase<Common.Betriebsdaten.Divisor>, ICopyInventory<Common.Betriebsdaten.Divisor>
    {
        /// <summary>
        /// The expression body builds a new list on every access; inside the query below, Contains
        /// on it is translated into a SQL IN over these Type codes.
        /// </summary>
        public List<int> GeneralInformationDivisors => new List<int>() { 24, 4, 3, 14, 13, 6, 8 };

        /// <summary>
        /// Returns every non-deleted divisor of the mandant and year, with no filter on Type or
        /// KostenkontoType.
        /// </summary>
        public async Task<List<Common.Betriebsdaten.Divisor>> GetDivisorenListAsync(Guid currentMandantId, int businessYear)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Divisors
                    .Where(d => d.MandantID == currentMandantId &&
                                d.Jahr == businessYear &&
                                d.DeleteTS == null)
                    .ToListAsync();
            }
        }

        /// <summary>
        /// Filters by KostenkontoType only, compared as int against the enum value; Type is not
        /// checked against GeneralInformationDivisors.
        /// </summary>
        public async Task<List<Common.Betriebsdaten.Divisor>> GetNonGeneralInformationDivisorenListAsync(Guid currentMandantId, int businessYear, CostUnitType costUnitType = CostUnitType.DaldaRia)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Divisors
                    .Where(d => d.MandantID == currentMandantId &&
                                d.Jahr == businessYear &&
                                d.DeleteTS == null &&
                                d.KostenkontoType == (int)costUnitType)
                    .ToListAsync();
            }
        }

        /// <summary>
        /// A row must match both conditions: its Type is in GeneralInformationDivisors and its
        /// KostenkontoType equals costUnitType, which defaults to Allgemein.
        /// </summary>
        public async Task<List<Common.Betriebsdaten.Divisor>> GetGeneralInformationDivisorenListAsync(Guid currentMandantId, int businessYear, CostUnitType costUnitType = CostUnitType.Allgemein)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Divisors
                    .Where(d => d.MandantID == currentMandantId &&
                                d.Jahr == businessYear &&
                                d.DeleteTS == null &&
                                GeneralInformationDivisors.Contains(d.Type) &&
                                d.KostenkontoType == (int)costUnitType)
                    .ToListAsync();
            }
        }

        /// <summary>
        /// Has no year filter; isDeleted is tri-state: null returns all rows of the mandant
        /// including soft-deleted ones, false only rows with DeleteTS null, true only rows with
        /// DeleteTS set.
        /// </summary>
        public async Task<List<Common.Betriebsdaten.Divisor>> GetVeryAllDivisorAsync(Guid mandantId, bool? isDeleted = null)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Divisors
                    .Where(d => d.MandantID == mandantId &&
                                (isDeleted == null ||
                                (d.DeleteTS == null && isDeleted == false) ||
                                (d.DeleteTS != null && isDeleted == true)))
                    .ToListAsync();
            }
        }

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public async Task<bool> HasDataAsync(Guid mandantId, int year)
        {
            Log.Debug($"Divisor.HasDataAsync => Started. MandantID: {mandantId}, Year: {year}");

            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                Log.Debug("Divisor.HasDataAsync => Context successfully opened. Start query to database.");
                // DeleteTS is not checked, so a year holding only soft-deleted rows still reports
                // true.
                bool result = await context.Divisors
                    .AnyAsync(i =>
                        i.MandantID == mandantId &&
                        i.Jahr == year);
                Log.Debug($"Divisor.HasDataAsync => Finished successfully. Result: {result}, MandantID: {mandantId}, Year: {year}");
                return result;
            }
        }

        /// <summary>
        /// Mutates the passed object instead of cloning it, so afterwards the caller's instance
        /// carries the new id and year. mandantId is used only in log text; the inserted row keeps
        /// the MandantID already set on the object. Insert failures are logged as warnings and
        /// returned as false, not thrown.
        /// </summary>
        public async Task<bool> CopyDataAsync(Guid mandantId, Common.Betriebsdaten.Divisor businessObjectToCopy, int newYear)
        {
            try
            {
                Log.Debug($"Divisor.CopyDataAsync => Started. MandantId: {mandantId}, New Year: {newYear}");
                if (businessObjectToCopy == null)
                {
                    Log.Debug("Divisor.CopyDataAsync => Business object is null. Cannot copy.");
                    return false;
                }
                // A fresh key keeps the insert from colliding with the source row, which still
                // exists under the old id.
                businessObjectToCopy.DivisorID = Guid.NewGuid();
                businessObjectToCopy.Jahr = newYear;
                await InsertAsync(businessObjectToCopy);
                Log.Debug($"Divisor.CopyDataAsync => Finished successfully. MandantId: {mandantId}, New Year: {newYear}");
                return true;
            }
            catch (Exception ex)
            {
                Log.Warn($"Divisor.CopyDataAsync => Failed to insert. MandantId: {mandantId}, New Year: {newYear}, Exception: {ex.Message}, StackTrace: {ex.StackTrace}");
                return false;
            }
        }

        public async Task<List<Common.Betriebsdaten.Divisor>> GetListByYear(Guid mandantId, int oldYear)
        {
            Log.Debug($"Divisor.GetListByYear => Started. MandantId: {mandantId}, Old Year: {oldYear}");
            // Only DaldaRia divisors of the source year are returned as copy candidates.
            List<Common.Betriebsdaten.Divisor> result = await GetNonGeneralInformationDivisorenListAsync(mandantId, oldYear, CostUnitType.DaldaRia);
            Log.Debug($"Divisor.GetListByYear => Finished. MandantId: {mandantId}, Old Year: {oldYear}, Count: {result.Count}");
            return result;
        }

        /// <summary>
        /// Hard-deletes every row of the mandant and year regardless of DeleteTS, Art or
        /// KostenkontoType, and returns the row count reported by the batch delete; exceptions are
        /// not caught here.
        /// </summary>
        public async Task<int> DeleteAsync(Guid mandantId, int yearToDelete)
        {
            Log.Debug($"Divisor.DeleteAsync => Started. MandantId: {mandantId}, Year to delete: {yearToDelete}");
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                int result = await context.Divisors
                    .Where(b =>
                        b.MandantID == mandantId &&
                        b.Jahr == yearToDelete)
                    .DeleteAsync();

                Log.Debug($"Divisor.DeleteAsync => Finished. Number of items deleted: {result}, MandantId: {mandantId}, Year to delete: {yearToDelete}");
                return result;
            }
        }

        /// <summary>
        /// Rows with Art equal to 0 are kept; every other row of the year is deleted. Any exception
        /// is logged and turned into false.
        /// </summary>
        public async Task<bool> DeleteAllByYearAsync(Guid mandantId, int year)
        {
            try
            {
                Log.Info($"{nameof(DeleteAllByYearAsync)} => Delete all entities in year {year} for mandant {mandantId}.");

                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Getting db context for entity type {typeof(BodennutzungDetail)}");
                    DbSet<Common.Betriebsdaten.Divisor> dbSet = GetDbSet(context);
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Finished getting db context for entity type {typeof(BodennutzungDetail)}, DbSet: {dbSet}");

                    // The batch delete runs on the server when awaited; this context tracks no
                    // entities, so the following SaveChangesAsync has nothing pending.
                    await dbSet.Where(g => g.MandantID == mandantId && g.Jahr == year && g.Art != 0).DeleteAsync();
                    await context.SaveChangesAsync();
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Successfully deleted all entries in year {year} for mandant {mandantId}.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(DeleteAllByYearAsync)} => Exception occured while {nameof(DeleteAllByYearAsync)}. Exception Message={ex.Message},\nStackTrace:\n{ex.StackTrace}.");
            }
            return false;
        }
        /// <summary>
        /// Removes rows whose KostenkontoNr starts with a four-digit number below 7000. The inner
        /// method already catches its own exceptions and reports them as false, and that value is
        /// passed through.
        /// </summary>
        public async Task<bool> DeleteAllNonDaldaRiaByYearAsync(Guid mandantId, int year)
        {
            try
            {
                Log.Info($"{nameof(DeleteAllNonDaldaRiaByYearAsync)} => Delete all entities in year {year} for mandant {mandantId} and kostenkonto lower than 7000.");
                var result = await DeleteAllByYearLowerThanAsync(mandantId, year, 7000);
                Log.Info($"{nameof(DeleteAllNonDaldaRiaByYearAsync)} => Successfully deleted all entities in year {year} for mandant {mandantId} and kostenkonto lower than 7000.");
                return result;
            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(DeleteAllNonDaldaRiaByYearAsync)} => Exception occured. Exception Message={ex.Message},\nStackTrace:\n{ex.StackTrace}.");
            }
            return false;
        }

        /// <summary>
        /// Matches KostenkontoType exactly; rows of the same year with other types stay untouched.
        /// </summary>
        public async Task<bool> DeleteAllByYearAndKostenkontoTypeAsync(Guid mandantId, int year, int kostenkontoType)
        {
            try
            {
                Log.Info($"{nameof(DeleteAllByYearAndKostenkontoTypeAsync)} => Delete all entities in year {year} for mandant {mandantId} and kostenkonto type {kostenkontoType}.");

                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"{nameof(DeleteAllByYearAndKostenkontoTypeAsync)} => Getting db context for entity type {typeof(BodennutzungDetail)}");
                    DbSet<Common.Betriebsdaten.Divisor> dbSet = GetDbSet(context);
                    Log.Debug($"{nameof(DeleteAllByYearAndKostenkontoTypeAsync)} => Finished getting db context for entity type {typeof(BodennutzungDetail)}, DbSet: {dbSet}");

                    await dbSet.Where(g => g.MandantID == mandantId && g.Jahr == year && g.KostenkontoType == kostenkontoType).DeleteAsync();
                    await context.SaveChangesAsync();
                    Log.Debug($"{nameof(DeleteAllByYearAndKostenkontoTypeAsync)} => Successfully deleted all entries in year {year} for mandant {mandantId}.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(DeleteAllByYearAndKostenkontoTypeAsync)} => Exception occured while {nameof(DeleteAllByYearAndKostenkontoTypeAsync)}. Exception Message={ex.Message},\nStackTrace:\n{ex.StackTrace}.");
            }
            return false;
        }

        /// <summary>
        /// Deletes rows whose first four KostenkontoNr characters parse to a number below
        /// lowerThanCostUnit. Returns true also when nothing matched, and false after any
        /// exception.
        /// </summary>
        public async Task<bool> DeleteAllByYearLowerThanAsync(Guid mandantId, int year, int lowerThanCostUnit)
        {
            try
            {
                Log.Info($"{nameof(DeleteAllByYearAsync)} => Delete all entities in year {year} for mandant {mandantId}.");

                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Getting db context for entity type {typeof(BodennutzungDetail)}");
                    DbSet<Common.Betriebsdaten.Divisor> dbSet = GetDbSet(context);
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Finished getting db context for entity type {typeof(BodennutzungDetail)}, DbSet: {dbSet}");

                    // The prefix test needs Convert.ToInt32 on a substring, so it runs in memory
                    // and all rows of the mandant and year, soft-deleted ones included, are loaded
                    // first.
                    var list = await dbSet.Where(g => g.MandantID == mandantId && g.Jahr == year).ToListAsync();

                    // Example with lowerThanCostUnit 7000: "6850-12" gives 6850 and is selected,
                    // "7100" gives 7100 and is kept, "123" is skipped for being shorter than four
                    // characters, and null or empty is skipped. A non-numeric prefix such as
                    // "AB12" makes Convert.ToInt32 throw, which the catch turns into false with
                    // nothing deleted.
                    var deleteList = list.Where(g => !string.IsNullOrEmpty(g.KostenkontoNr) && g.KostenkontoNr.Length >= 4 && Convert.ToInt32(g.KostenkontoNr.Substring(0, 4)) < lowerThanCostUnit).Select(g => g.DivisorID).ToList();
                    // With no candidates, no delete statement is sent.
                    if (deleteList.Count > 0)
                    {
                        // Deletes by the collected ids, sent as an IN list; the repeated mandant
                        // and year conditions keep the delete inside the same scope that was read.
                        await dbSet.Where(g => g.MandantID == mandantId && g.Jahr == year && deleteList.Contains(g.DivisorID)).DeleteAsync();
                        await context.SaveChangesAsync();
                        Log.Debug($"{nameof(DeleteAllByYearAsync)} => Successfully deleted all entries in year {year} for mandant {mandantId}.");
                    }
                    return true;

                }
            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(DeleteAllByYearAsync)} => Exception occured while {nameof(DeleteAllByYearAsync)}. Exception Message={ex.Message},\nStackTrace:\n{ex.StackTrace}.");
            }
            return false;
        }

        /// <summary>
        /// The delete methods above take their set through this override instead of calling
        /// context.Divisors themselves.
        /// </summary>
        protected override DbSet<Common.Betriebsdaten.Divisor> GetDbSet(ELNOVANDbContext context)
        {
            return context.Divisors;
        }
    }
}

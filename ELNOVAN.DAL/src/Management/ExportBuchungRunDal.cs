/*
 * Reads and writes export booking run records, and each method opens and disposes its own
 * ELNOVANDbContext, so no entity stays tracked between calls. Besides a lookup by ID, insert and
 * delete, two queries list the runs of the user's current mandant that have no DeleteTS. One of
 * those queries keeps only runs that overlap an accounting period.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.DAL.Management
{
    public class ExportBuchungRunDal
    {
        public ExportBuchungRun GetById(Guid exportBuchungRunId)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                // Returns null when no run has this ID.
                return dbContext.ExportBuchungRuns
                    .FirstOrDefault(e => e.ExportBuchungRunId == exportBuchungRunId);
            }
        }

        public void Insert(ExportBuchungRun exportBuchungRun)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                dbContext.ExportBuchungRuns.Add(exportBuchungRun);
                dbContext.SaveChanges();
            }
        }

        public void Delete(ExportBuchungRun exportBuchungRun)
        {
            using (var dbContext = new ELNOVANDbContext())
            {
                // The run passed in is not tracked by this new context, so it must be attached
                // before Remove can mark it. This removes the row outright, whereas the queries
                // only filter on DeleteTS.
                dbContext.ExportBuchungRuns.Attach(exportBuchungRun);
                dbContext.ExportBuchungRuns.Remove(exportBuchungRun);
                dbContext.SaveChanges();
            }
        }

        public async Task<List<ExportBuchungRun>> GetBuchungsExportDatesAsync(SecurityUser securityUser, DateTime accountingDateBegin, DateTime accountingDateEnd)
        {
            using (var context = new ELNOVANDbContext())
            {
                // A run is kept when it overlaps the period, with inclusive bounds: its start lies
                // inside, its end lies inside, or it covers the whole period. For a period of days
                // 10 to 20, a run from day 5 to day 25 fails the first two tests and is kept by
                // the third.
                return await context.ExportBuchungRuns
                    .Where(e => e.MandantId == securityUser.CurrentMandantID
                                && e.DeleteTS == null
                                && ((e.FromDate >= accountingDateBegin && e.FromDate <= accountingDateEnd) ||
                                    (e.ToDate >= accountingDateBegin && e.ToDate <= accountingDateEnd) ||
                                    (e.FromDate <= accountingDateBegin && e.ToDate >= accountingDateEnd)))
                    .ToListAsync();

            }
        }

        public async Task<List<ExportBuchungRun>> GetAllBuchungsExportDatesAsync(SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Same mandant and DeleteTS filter, with no date limit.
                return await context.ExportBuchungRuns
                    .Where(e => e.MandantId == securityUser.CurrentMandantID
                                && e.DeleteTS == null)
                    .ToListAsync();

            }
        }
    }
}

/*
 * Reads and writes ZahlungBuchung rows through Entity Framework. Each call opens a fresh
 * ELNOVANDbContext and disposes it before returning, so returned entities are no longer tracked by
 * any context. Every read except AnyAsync is limited to securityUser.CurrentMandantID, and most
 * reads also skip rows whose DeleteTS is set, treating them as deleted. Write methods attach the
 * given entity to a new context and save. They catch every exception, log it and report failure as
 * false rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;
using log4net;

namespace ELNOVAN.DAL.Banking
{
    public class ZahlungBuchungDal
    {
        private static readonly ILog Log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns null when no undeleted booking with this BuchungID exists in the current
        /// mandant; a booking of another mandant is handled the same as a missing one.
        /// </summary>
        public Common.Banking.ZahlungBuchung GetZahlungBuchung(SecurityUser securityUser, Guid buchungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.ZahlungBuchungs.Where(b =>
                        b.MandantID == securityUser.CurrentMandantID &&
                        b.BuchungID == buchungID)
                    .Where(b => b.DeleteTS == null)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Async twin of GetZahlungBuchung with the same filters and the same null result when
        /// nothing matches.
        /// </summary>
        public async Task<Common.Banking.ZahlungBuchung> GetZahlungBuchungAsync(SecurityUser securityUser, Guid buchungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.ZahlungBuchungs.Where(b =>
                        b.MandantID == securityUser.CurrentMandantID &&
                        b.BuchungID == buchungID)
                    .Where(b => b.DeleteTS == null)
                    .FirstOrDefaultAsync();
            }
        }

        /// <summary>
        /// Returns all undeleted bookings linked to one payment through ZahlungID, or an empty list
        /// when there are none; no OrderBy is applied, so order is whatever the database returns.
        /// </summary>
        public List<Common.Banking.ZahlungBuchung> GetAllZahlungBuchung(SecurityUser securityUser, Guid zahlungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.ZahlungBuchungs.Where(b =>
                        b.MandantID == securityUser.CurrentMandantID &&
                        b.ZahlungID == zahlungID)
                    .Where(b => b.DeleteTS == null)
                    .ToList();
            }
        }

        /// <summary>
        /// Matches a booking when either its ZahlungID or its QrPaymentId equals the given id, so
        /// one call covers both links; the query runs synchronously via ToList.
        /// </summary>
        public List<Common.Banking.ZahlungBuchung> GetAllPaymentBookingsByQrPaymentIdAsync(SecurityUser securityUser, Guid zahlungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.ZahlungBuchungs.Where(b =>
                        b.MandantID == securityUser.CurrentMandantID &&
                        (b.ZahlungID == zahlungID || b.QrPaymentId == zahlungID))
                    .Where(b => b.DeleteTS == null)
                    .ToList();
            }
        }
        
        /// <summary>
        /// Async twin of GetAllZahlungBuchung; matches ZahlungID only, not QrPaymentId.
        /// </summary>
        public async Task<List<Common.Banking.ZahlungBuchung>> GetAllZahlungBuchungAsync(SecurityUser securityUser, Guid zahlungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.ZahlungBuchungs.Where(b =>
                        b.MandantID == securityUser.CurrentMandantID &&
                        b.ZahlungID == zahlungID)
                    .Where(b => b.DeleteTS == null)
                    .ToListAsync();
            }
        }
        
        /// <summary>
        /// Matches only on QrPaymentId, so bookings linked solely through ZahlungID are not
        /// returned.
        /// </summary>
        public async Task<List<Common.Banking.ZahlungBuchung>> GetAllZahlungBuchungByQrPaymentAsync(SecurityUser securityUser, Guid qrPaymentId)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.ZahlungBuchungs.Where(b =>
                        b.MandantID == securityUser.CurrentMandantID &&
                        b.QrPaymentId == qrPaymentId)
                    .Where(b => b.DeleteTS == null)
                    .ToListAsync();
            }
        }
        
        /// <summary>
        /// Both date bounds are inclusive, so a booking dated exactly fromDate or toDate is
        /// included; only bookings whose KontoauszugID is set are returned.
        /// </summary>
        public List<Common.Banking.ZahlungBuchung> GetAllZahlungBuchungByKontoNr(SecurityUser securityUser, string kontoNr, DateTime fromDate, DateTime toDate)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.ZahlungBuchungs.Where(b =>
                        b.MandantID == securityUser.CurrentMandantID &&
                        b.Konto == kontoNr &&
                        b.Buchungsdatum >= fromDate &&
                        b.Buchungsdatum <= toDate &&
                        b.KontoauszugID != null)
                    .Where(b => b.DeleteTS == null)
                    .ToList();
            }
        }

        /// <summary>
        /// isDeleted works as a three-way switch: null returns every booking of the mandant, false
        /// only those with DeleteTS null, and true only those with DeleteTS set. The null check
        /// sits inside the query, so EF translates it and no branching is needed.
        /// </summary>
        public async Task<List<Common.Banking.ZahlungBuchung>> GetVeryAllZahlungBuchungAsync(SecurityUser securityUser, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.ZahlungBuchungs.Where(b =>
                     b.MandantID == securityUser.CurrentMandantID &&
                        (isDeleted == null || 
                        (b.DeleteTS == null && isDeleted == false) || 
                        (b.DeleteTS != null && isDeleted == true)))
                   .ToListAsync();
            }
        }

        /// <summary>
        /// Adds the entity as new and saves, returning true on success. Any failure, such as a
        /// duplicate key or a constraint violation, is logged and turned into false, so callers
        /// must check the result because nothing is thrown.
        /// </summary>
        public async Task<bool> InsertZahlungBuchungAsync(Common.Banking.ZahlungBuchung zahlungBuchung)
        {
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    context.ZahlungBuchungs.Add(zahlungBuchung);
                    await context.SaveChangesAsync();
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while inserting ZahlungBuchung Entrie. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            return false;
        }

        public bool UpdateZahlungBuchung(Common.Banking.ZahlungBuchung zahlungBuchung)
        {
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    // Attaching to the new context and then forcing Modified makes EF write every
                    // mapped column, so the entity must carry all current values, not only the
                    // changed ones. If no row has that key, the save fails and false is returned.
                    context.ZahlungBuchungs.Attach(zahlungBuchung);
                    context.Entry(zahlungBuchung).State = EntityState.Modified;
                    context.SaveChanges();
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while updating ZahlungBuchung Entrie. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            return false;

        }

        /// <summary>
        /// Same attach-and-mark-modified sequence as UpdateZahlungBuchung, with the save awaited.
        /// </summary>
        public async Task<bool> UpdateZahlungBuchungAsync(Common.Banking.ZahlungBuchung zahlungBuchung)
        {
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    context.ZahlungBuchungs.Attach(zahlungBuchung);
                    context.Entry(zahlungBuchung).State = EntityState.Modified;
                    await context.SaveChangesAsync();
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while updating ZahlungBuchung Entrie. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            return false;
        }

        public async Task<bool> RemoveZahlungBuchungAsync(Common.Banking.ZahlungBuchung zahlungBuchung)
        {
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    // Remove needs an entity tracked by this context, so it is attached first. The
                    // DELETE is physical rather than setting DeleteTS, so afterwards even
                    // GetVeryAllZahlungBuchungAsync no longer finds the row.
                    context.ZahlungBuchungs.Attach(zahlungBuchung);
                    context.ZahlungBuchungs.Remove(zahlungBuchung);
                    await context.SaveChangesAsync();
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while removing ZahlungBuchung Entrie. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            return false;
        }

        /// <summary>
        /// Takes a mandant id directly instead of a SecurityUser and applies no DeleteTS filter, so
        /// soft-deleted bookings also make it return true.
        /// </summary>
        public async Task<bool> AnyAsync(Guid mandantId)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.ZahlungBuchungs.AnyAsync(h => h.MandantID == mandantId);
            }
        }
    }
}

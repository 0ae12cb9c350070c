using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.DAL.Base;
using log4net;

namespace ELNOVAN.DAL.Banking
{
    /// <summary>
    /// Data access for payment batches. Payment links are many-to-many and are written in a
    /// separate context after the batch row exists, so a batch is stored in two steps.
    /// </summary>
    public class StapelDal : DalBase<Stapel>
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void InsertStapel(Stapel stapel)
        {
            using (var context = new ELNOVANDbContext())
            {
                // The ids are taken before the collections are cleared. Adding the batch with its
                // payments still attached would make Entity Framework insert those payments as new
                // rows.
                var zahlungIds = GetZahlungIds(stapel);
                if (stapel.Zahlungs != null)
                {
                    // Clearing mutates the caller's object, so after this call stapel.Zahlungs is
                    // empty even though the links are saved.
                    stapel.Zahlungs.Clear();
                }

                var qrPaymentIds = GetQrPaymentIds(stapel);
                if (stapel.QrPayments != null)
                {
                    stapel.QrPayments.Clear();
                }

                context.Stapels.Add(stapel);
                // The batch must be saved first so that StapelId exists when the association
                // methods look it up with Single.
                context.SaveChanges();
                // The two link saves run in their own contexts and are not in one transaction with
                // the batch insert. If one fails, the batch row stays without those links.
                SaveZahlungAssociations(stapel, zahlungIds);
                SaveQrPaymentsAssociations(stapel, qrPaymentIds);
            }
        }

        public override async Task<bool> InsertAsync(Stapel stapel)
        {
            using (var context = new ELNOVANDbContext())
            {
                var zahlungIds = GetZahlungIds(stapel);
                // Unlike InsertStapel, there is no null check here. A null Zahlungs or QrPayments
                // collection throws before anything is added.
                stapel.Zahlungs.Clear();

                var qrPaymentIds = GetQrPaymentIds(stapel);
                stapel.QrPayments.Clear();

                context.Stapels.Add(stapel);
                await context.SaveChangesAsync();
                await SaveZahlungAssociationsAsync(stapel, zahlungIds);
                await SaveQrPaymentsAssociationsAsync(stapel, qrPaymentIds);
                return true;
            }
        }

        public Stapel GetStapelByUebermittlungsdatum(Guid mandantId, DateTime uebermittlungsDatum)
        {
            using (var context = new ELNOVANDbContext())
            {
                var stapel = context.Stapels
                    .Include(s => s.Zahlungs)
                    .Include(s => s.QrPayments)
                    .SingleOrDefault(s => s.MandantID == mandantId &&
                                          s.UebermittlungsDatum == uebermittlungsDatum);
                if (stapel != null)
                {
                    // ZahlungCount is filled only here, as the sum of both payment kinds. For
                    // example, 3 regular and 2 QR payments give 5.
                    stapel.ZahlungCount = stapel.Zahlungs.Count + stapel.QrPayments.Count;
                }
                return stapel;
            }
        }

        public async Task<Stapel> GetStapelByUebermittlungsdatumAsync(Guid mandantId, DateTime uebermittlungsDatum)
        {
            using (var context = new ELNOVANDbContext())
            {
                var stapel = await context.Stapels
                    .Include(s => s.Zahlungs)
                    .Include(s => s.QrPayments)
                    .SingleOrDefaultAsync(s => s.MandantID == mandantId &&
                                          s.UebermittlungsDatum == uebermittlungsDatum);
                if (stapel != null)
                {
                    stapel.ZahlungCount = stapel.Zahlungs.Count + stapel.QrPayments.Count;
                }
                return stapel;
            }
        }

        public List<Stapel> GetAllStapel(SecurityUser securityUser, DateTime from, DateTime to, Hausbank hausbank)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Both bounds are inclusive. If 'to' is a midnight date, batches later on that day
                // are left out.
                var query = context.Stapels.Where(s => s.UebermittlungsDatum >= from &&
                                                       s.UebermittlungsDatum <= to &&
                                                       s.MandantID == securityUser.CurrentMandantID);
                // A null hausbank means batches of all house banks. Otherwise the match is on the
                // batch's BankNumber against the bank account.
                if (hausbank != null)
                {
                    query = query.Where(s => s.BankNumber == hausbank.BankKonto);
                }

                var stapelists = query.ToList();

                if (stapelists?.Count > 0)
                {
                    foreach (var stapel in stapelists)
                    {
                        // Payments are loaded with two queries per batch, so n batches cause 2n
                        // extra round trips.
                        stapel.Zahlungs = context.Zahlungs.Include(z => z.Hausbank)
                                                  .Include(z => z.Zahlungsverbindung)
                                                  .Where(z => z.Stapels.Any(s => s.StapelId == stapel.StapelId))
                                                  .ToList();
                        stapel.QrPayments = context.QrPayments.Include(z => z.Hausbank)
                                                  .Include(z => z.PaymentReceiverAddress)
                                                  .Where(z => z.Stapels.Any(s => s.StapelId == stapel.StapelId))
                                                  .ToList();
                        foreach (var add in stapel.Zahlungs)
                        {
                            // Teilnehmernummer and ZahlungsArt are copied from the payment
                            // connection onto each payment for the caller. This assumes every
                            // payment has a Zahlungsverbindung, or a NullReferenceException is
                            // thrown.
                            add.Teilnehmernummer = add.Zahlungsverbindung.Teilnehmernummer;
                            add.ZahlungsArt = add.Zahlungsverbindung.ZahlungsArt;
                        }
                        stapel.ZahlungCount = stapel.Zahlungs.Count + stapel.QrPayments.Count;
                    }
                }

                return stapelists;
            }
        }

        public async Task<List<Stapel>> GetAllStapelForBackupAsync(SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                // The backup loads every batch of the current client with no date or bank filter.
                // Unlike GetAllStapel, it does not copy the connection fields onto the payments.
                var stapelLists = await context.Stapels.Where(s => s.MandantID == securityUser.CurrentMandantID)
                                        .ToListAsync();

                if (stapelLists?.Count > 0)
                {
                    foreach (var stapel in stapelLists)
                    {
                        stapel.Zahlungs = await context.Zahlungs.Include(z => z.Hausbank)
                                                  .Include(z => z.Zahlungsverbindung)
                                                  .Where(z => z.Stapels.Any(s => s.StapelId == stapel.StapelId))
                                                  .ToListAsync();
                        stapel.QrPayments = await context.QrPayments.Include(z => z.Hausbank)
                                                    .Include(z => z.PaymentReceiverAddress)
                                                    .Where(z => z.Stapels.Any(s => s.StapelId == stapel.StapelId))
                                                    .ToListAsync();
                        stapel.ZahlungCount = stapel.Zahlungs.Count + stapel.QrPayments.Count;
                    }
                }

                return stapelLists;
            }
        }

        private List<Guid> GetZahlungIds(Stapel stapel)
        {
            var zahlungIds = new List<Guid>();
            if (stapel.Zahlungs != null)
            {
                // A null collection gives an empty list, so the later save leaves the batch with
                // no payment links.
                stapel.Zahlungs.ToList().ForEach(z => zahlungIds.Add(z.ZahlungID));
            }
            return zahlungIds;
        }

        private void SaveZahlungAssociations(Stapel stapel, List<Guid> zahlungIds)
        {
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    var dbStapel = context.Stapels
                                        .Include(s => s.Zahlungs)
                                        .Single(s => s.StapelId == stapel.StapelId);
                    // Setting the state to Unchanged makes SaveChanges write only the changed link
                    // rows and not the batch itself.
                    context.Entry(dbStapel).State = EntityState.Unchanged;
                    // Ids with no matching row are skipped silently. Duplicate ids have no effect
                    // because Contains only filters rows.
                    var currentZahlungs = context.Zahlungs.Where(r => zahlungIds.Contains(r.ZahlungID)).ToList();
                    // The whole link set is replaced with the given ids rather than merged with
                    // existing links.
                    dbStapel.Zahlungs.Clear();
                    foreach (var zahlung in currentZahlungs)
                    {
                        dbStapel.Zahlungs.Add(zahlung);
                    }
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveZahlungAssociations. " +
                                    "Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    // The error is logged and then rethrown, so the caller still sees the failure
                    // while the batch row from the first save remains.
                    throw;
                }
            }
        } 

        private async Task SaveZahlungAssociationsAsync(Stapel stapel, List<Guid> zahlungIds)
        {
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    var dbStapel = await context.Stapels
                                        .Include(s => s.Zahlungs)
                                        .SingleAsync(s => s.StapelId == stapel.StapelId);
                    context.Entry(dbStapel).State = EntityState.Unchanged;
                    var currentZahlungs = await context.Zahlungs.Where(r => zahlungIds.Contains(r.ZahlungID))
                                              .ToListAsync();
                    dbStapel.Zahlungs.Clear();
                    foreach (var zahlung in currentZahlungs)
                    {
                        dbStapel.Zahlungs.Add(zahlung);
                    }
                    await context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveZahlungAssociations. " +
                                    "Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    throw;
                }
            }
        }

        private List<Guid> GetQrPaymentIds(Stapel stapel)
        {
            var qrPaymentIds = new List<Guid>();
            if (stapel.QrPayments != null)
            {
                stapel.QrPayments.ToList().ForEach(z => qrPaymentIds.Add(z.QrPaymentId));
            }
            return qrPaymentIds;
        }

        private async Task SaveQrPaymentsAssociationsAsync(Stapel stapel, List<Guid> qrPaymentIds)
        {
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    var dbStapel = await context.Stapels
                                        .Include(s => s.QrPayments)
                                        .SingleAsync(s => s.StapelId == stapel.StapelId);
                    context.Entry(dbStapel).State = EntityState.Unchanged;
                    var currentQrPayments = await context.QrPayments.Where(r => qrPaymentIds.Contains(r.QrPaymentId))
                                                 .ToListAsync();
                    dbStapel.QrPayments.Clear();
                    foreach (var qrPayment in currentQrPayments)
                    {
                        dbStapel.QrPayments.Add(qrPayment);
                    }
                    await context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    // QR link failures are logged at Warn level, while regular payment link
                    // failures are logged as errors. Both are rethrown.
                    Log.Warn("Exception occured while SaveQrPaymentsAssociationsAsync. " +
                             "Exception Message=" + ex.Message + ", " +
                             "StackTrace: " + ex.StackTrace + ".");
                    throw;
                }
            }
        }

        private void SaveQrPaymentsAssociations(Stapel stapel, List<Guid> qrPaymentIds)
        {
            using (var context = new ELNOVANDbContext())
            {
                try
                {
                    var dbStapel = context.Stapels
                                        .Include(s => s.QrPayments)
                                        .Single(s => s.StapelId == stapel.StapelId);
                    context.Entry(dbStapel).State = EntityState.Unchanged;
                    var currentQrPayments = context.QrPayments.Where(r => qrPaymentIds.Contains(r.QrPaymentId))
                                                 .ToList();
                    dbStapel.QrPayments.Clear();
                    foreach (var qrPayment in currentQrPayments)
                    {
                        dbStapel.QrPayments.Add(qrPayment);
                    }
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    Log.Warn("Exception occured while SaveQrPaymentsAssociations. " +
                             "Exception Message=" + ex.Message + ", " +
                             "StackTrace: " + ex.StackTrace + ".");
                    throw;
                }
            }
        }

        /// <summary>
        /// This gives the base class the set it works on for the generic operations.
        /// </summary>
        protected override DbSet<Stapel> GetDbSet(ELNOVANDbContext context)
        {
            return context.Stapels;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.DAL.Base;
using log4net;

namespace ELNOVAN.DAL.Banking
{
    /// <summary>
    /// Handles persistence of <see cref="QrPaymentAddress"/>.
    /// </summary>
    public class QrPaymentAddressDal : DalBase<QrPaymentAddress>
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the <see cref="QrPaymentAddress"/> from the ELNOVAN's database. (Mandant.Mandant)
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        /// <param name="loadInactive">if set to <c>true</c> it loads all Payment Addresses beloningt to the mandant, if its <c>false</c> it only loads the active ones.</param>
        public async Task<List<QrPaymentAddress>> GetAllByMandantIdAsync(Guid mandantId, bool loadInactive = false)
        {
            try
            {
                Log.Info($"{nameof(GetAllByMandantIdAsync)} => Started by mandant id {mandantId} and loadInactive '{loadInactive}' to get all payment addresses.");

                using (var context = new ELNOVANDbContext())
                {
                    // Rows are always limited to the given mandant. The active filter is added on
                    // top only when needed.
                    var queryable = context.QrPaymentAddresses.Where(p => p.MandantId == mandantId);

                    if (!loadInactive)
                    {
                        // An address counts as active when DeleteTS is null. With loadInactive
                        // set, deleted addresses are returned too.
                        queryable = queryable.Where(p => p.DeleteTS == null);
                    }

                    var result = await queryable.ToListAsync();

                    Log.Info($"{nameof(GetAllByMandantIdAsync)} => Finished getting all payment addresses by mandant id {mandantId} and loadInactive '{loadInactive}'. Count: {result.Count }");

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings, not errors, and the method then returns null.
                Log.Warn($"{nameof(GetAllByMandantIdAsync)} => Exception occured while getting all payment addresses by mandant id {mandantId} and loadInactive '{loadInactive}'. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }

            return null;
        }

        /// <summary>
        /// Gets the <see cref="QrPaymentAddress"/> from the ELNOVAN's database. (Mandant.Mandant)
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        /// <param name="iban">The IBAN.</param>
        public async Task<QrPaymentAddress> GetByIbanAsync(Guid mandantId, string iban)
        {
            try
            {
                Log.Info($"{nameof(GetByIbanAsync)} => Started by mandant id {mandantId} to get payment address for iban {iban}.");

                using (var context = new ELNOVANDbContext())
                {
                    // SingleOrDefaultAsync throws if more than one active address of the mandant
                    // has this IBAN. The catch below turns that into null, the same as "not
                    // found".
                    var result = await context.QrPaymentAddresses.SingleOrDefaultAsync(p => p.MandantId == mandantId && p.Iban == iban && p.DeleteTS == null);

                    Log.Info($"{nameof(GetByIbanAsync)} => Finished getting payment address by mandant id {mandantId} and iban {iban}. Found: {result != null}");

                    return result;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"{nameof(GetByIbanAsync)} => Exception occured while getting the payment addresses by IBAN {iban }. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }

            // Null stands both for "no active address with this IBAN" and for a failed query.
            return null;
        }

        /// <summary>
        /// Gets the <see cref="QrPaymentAddress"/> from the ELNOVAN's database. (Mandant.Mandant)
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        /// <param name="qrPaymentAddressId">The QR payment address id.</param>
        public async Task<QrPaymentAddress> GetByIdAsync(Guid mandantId, Guid qrPaymentAddressId)
        {
            try
            {
                Log.Info($"{nameof(GetByIdAsync)} => Started by mandant id {mandantId} to get payment address for id {qrPaymentAddressId}.");

                using (var context = new ELNOVANDbContext())
                {
                    // There is no DeleteTS filter here, so a deleted address is still found by its
                    // id.
                    var result = await context.QrPaymentAddresses.SingleOrDefaultAsync(p => p.MandantId == mandantId && p.QrPaymentAddressId == qrPaymentAddressId);

                    Log.Info($"{nameof(GetByIdAsync)} => Finished getting payment address by mandant id {mandantId} and id {qrPaymentAddressId}. Found: {result != null}");

                    return result;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"{nameof(GetByIdAsync)} => Exception occured while getting the payment addresses by id {qrPaymentAddressId}. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }

            return null;
        }

        /// <summary>
        /// Counts the QR payments that use the given payment address as receiver.
        /// </summary>
        /// <param name="securityUser">SecurityUser</param>
        /// <param name="qrPaymentAddressId">The QR payment address id.</param>
        /// <returns>The number of QR payments.</returns>
        public async Task<int> CountUsedQrPaymentAddressesAsync(SecurityUser securityUser, Guid qrPaymentAddressId)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Only payments not deleted for the user's current mandant are counted. No
                // try/catch is used here, so exceptions reach the caller.
                return await context.QrPayments.CountAsync(z => z.MandantId == securityUser.CurrentMandantID && z.PaymentReceiverAddressId == qrPaymentAddressId && z.DeleteTS == null);
            }
        }

        /// <summary>
        /// Supplies the set that DalBase works on for this entity.
        /// </summary>
        protected override DbSet<QrPaymentAddress> GetDbSet(ELNOVANDbContext context) => context.QrPaymentAddresses;
    }
}

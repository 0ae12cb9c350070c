using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.DAL.Cashbook
{
    /// <summary>
    /// This is a class for database operations concerning the business object "BuchungVorlage".
    /// </summary>
    public class BuchungVorlageDal : Base.DalBase<Common.BuchungVorlage>
    {

        /// <summary>
        /// Getting a list of booking templates.
        /// </summary>
        /// <param name="mandantID">the ID of the mandant</param>
        /// <param name="onlyDeleted">gets only deleted booking templates</param>
        /// <returns>all booking templates</returns>
        public async Task<List<Common.BuchungVorlage>> GetBookingTemplatesAllAsync(Guid mandantID, bool? onlyDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                // The three-way filter on onlyDeleted: null returns every template of the client,
                // false only those without DeleteTS, true only those with DeleteTS set.
                var bookingTemplates = await context.BuchungVorlages
                    .Where(dbBuchungVorlage => dbBuchungVorlage.MandantID == mandantID
                                               && (
                                                   onlyDeleted == null // Wenn onlyDeleted auf null gesetzt wird, dann einfach alle Buchungsvorlagen zurückgeben.
                                                   || (dbBuchungVorlage.DeleteTS == null && onlyDeleted == false) // Wenn onlyDeleted auf false gesetzt wird, dann müssen die zurückgegebenen Buchungsvorlagen einen leeren DeleteTS haben.
                                                   || (dbBuchungVorlage.DeleteTS != null && onlyDeleted == true) // Wenn onlyDeleted auf true gesetzt wird, dann müssen die zurückgegebenen Buchungsvorlagen einen gesetzten DeleteTS haben.
                                               )
                    )
                    .ToListAsync();
                // ToListAsync yields an empty list rather than null when nothing matches, so
                // callers receive an empty list for a client without templates.
                if (bookingTemplates == null)
                {
                    return null;
                }
                return bookingTemplates;
            }
        }

        /// <summary>
        /// GEts the db set of type <see cref="Common.BuchungVorlage"/>.
        /// </summary>
        /// <param name="context">The db context of type <see cref="ELNOVANDbContext"/>.</param>
        /// <returns>Returns the wanted db set.</returns>
        protected override DbSet<Common.BuchungVorlage> GetDbSet(ELNOVANDbContext context)
        {
            return context.BuchungVorlages;
        }
    }
}

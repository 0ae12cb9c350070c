/*
 * Looks up undeleted bookings of a mandant that carry a given document number and whose booking
 * date equals the document date and lies inside the accounting period.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ELNOVAN.Common;

namespace ELNOVAN.DAL.Taltanor
{
    public class Taltanor
    {
        #region public methods

        /// <summary>
        /// Returns the matching rows, and an empty list means no such booking exists. The date
        /// equality compares full DateTime values, time of day included.
        /// </summary>
        public List<Buchung> IsFakturaBereitsVerbucht(Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd, string belegnummer, DateTime belegdatum)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                return ctx.Buchungs.Where(dbBuchung => dbBuchung.MandantID == mandantID &&
                                                        dbBuchung.Buchungsdatum >= accountingDateBegin &&
                                                        dbBuchung.Buchungsdatum <= accountingDateEnd &&
                                                        dbBuchung.DeleteTS == null &&
                                                        dbBuchung.Belegnummer == belegnummer &&
                                                        dbBuchung.Buchungsdatum == belegdatum
                                 ).ToList();
            }
        }

        #endregion public methods
    }
}

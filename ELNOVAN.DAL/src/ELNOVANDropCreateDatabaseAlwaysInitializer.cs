/*
 * Drops and recreates the ELNOVANDbContext database on every initialization, then fills it with
 * starting data.
 */
using System.Data.Entity;

namespace ELNOVAN.DAL
{
    /// <seealso cref="System.Data.Entity.DropCreateDatabaseAlways{ELNOVAN.DAL.ELNOVANDbContext}" />
    public class ELNOVANDropCreateDatabaseAlwaysInitializer : DropCreateDatabaseAlways<ELNOVANDbContext>
    {
        protected override void Seed(ELNOVANDbContext context)
        {
            // Runs after the new schema exists, so the shared seed data goes into empty tables.
            ELNOVANDbInitialData.Seed(context);
        }
    }
}

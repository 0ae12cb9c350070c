/*
 * Builds the real ELNOVANDbContext model through an empty subclass and checks it without a
 * database, in three ways: the EDMX it writes, the mapping views EF generates, and the SQL text of
 * a query. TestDbConfiguration fixes the provider manifest token at "2008", so EF never has to ask
 * a server for its version. It also turns off the database initializer for ModelContext, so
 * creating the context neither creates nor checks a database.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Text;
using System.Xml;
using ELNOVAN.Common.Management;
using Xunit;

namespace ELNOVAN.DAL.Tests
{
    /// <summary>
    /// Builds the code-first model for SQL Server 2008 without a server: the manifest token is given, not asked for.
    /// EF finds this configuration in the assembly of the context it serves (ModelContext below).
    /// </summary>
    public class TestDbConfiguration : DbConfiguration
    {
        private class FixedManifestToken : IManifestTokenResolver
        {
            /// <summary>
            /// Gives the same token for every connection. EF's default resolver would instead open
            /// the connection to ask the server.
            /// </summary>
            public string ResolveManifestToken(DbConnection connection) => "2008";
        }

        public TestDbConfiguration()
        {
            SetManifestTokenResolver(new FixedManifestToken());
            // With a null initializer, EF neither creates nor checks the database when
            // ModelContext first builds its model.
            SetDatabaseInitializer<ModelTests.ModelContext>(null);
        }
    }

    public class ModelTests
    {
        /// <summary>
        /// An empty subclass gives the tests a context type of their own, which the initializer
        /// setting above names.
        /// </summary>
        public class ModelContext : ELNOVANDbContext
        {
        }

        [Fact]
        public void Context_builds_its_model_with_every_set_the_dal_queries()
        {
            var edmx = new StringBuilder();
            using (var context = new ModelContext())
            using (XmlWriter writer = XmlWriter.Create(edmx))
            {
                // Writing the EDMX forces the code-first model to be built, so a model error would
                // throw here.
                EdmxWriter.WriteEdmx(context, writer);
            }

            string model = edmx.ToString();
            // These strings are searched for in the raw EDMX XML, so the exact attribute spelling
            // and quoting matter.
            Assert.Contains("EntitySet Name=\"FarmdataDocumentNumbers\"", model);
            Assert.Contains("EntitySet Name=\"FarmdataDocumentNumberRanges\"", model);
            Assert.Contains("Table=\"MandantUser\"", model);
        }

        [Fact]
        public void Every_entity_maps_to_its_tables_without_mapping_errors()
        {
            using (var context = new ModelContext())
            {
                // The CS space holds the mapping between the conceptual model and the store.
                // GenerateViews builds views for every mapped set and collects problems in the
                // list instead of throwing.
                var mapping = (StorageMappingItemCollection)((IObjectContextAdapter)context).ObjectContext
                    .MetadataWorkspace.GetItemCollection(DataSpace.CSSpace);
                var errors = new List<EdmSchemaError>();

                mapping.GenerateViews(errors);

                // Comparing messages rather than error objects makes a failing run print the
                // mapping errors themselves.
                Assert.Empty(errors.Select(e => e.Message));
            }
        }

        [Fact]
        public void Trace_string_of_a_query_carries_its_parameter_values()
        {
            // The value is captured by the lambda, so EF sends it as a query parameter; the
            // assertion below expects the trace text to show it inline as '4711'.
            int mandantNumber = 4711;
            using (var context = new ModelContext())
            {
                // The cast works because Where on an EF6 DbSet returns a DbQuery, and DbQuery is
                // the type that offers ToTraceString.
                var query = (DbQuery<Mandant>)context.Mandants.Where(m => m.MandantNumber == mandantNumber);

                string sql = query.ToTraceString();

                Assert.StartsWith("SELECT", sql);
                Assert.Contains("[MandantNumber] = '4711'", sql);
            }
        }
    }
}

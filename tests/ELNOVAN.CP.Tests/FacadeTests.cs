/*
 * Checks that the CP facades pass their calls on to the services that the unity configuration maps
 * for them. Plain and async calls must return the configured services' answers. ManagementImport
 * must report progress 0 and then 100, and must turn both answers and failures into the
 * ActionFinished error text. A configuration with its register elements removed, loaded in an
 * application domain of its own, must make a call end in Unity's ResolutionFailedException.
 * Handlers are attached before each import call, and every async call is awaited before its
 * results are checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Events;
using ELNOVAN.CP.Management;
using Xunit;

namespace ELNOVAN.CP.Tests
{
    /// <summary>
    /// Each facade resolves its service through the unity section of the configuration (here: the fakes of
    /// FakeServices.cs) and hands the call on to it.
    /// </summary>
    public class FacadeTests
    {
        [Fact]
        public void Accounting_ReachesTheConfiguredService()
        {
            Assert.Equal(9, new CP.Accounting.Accounting().CountNominalAccounts(Guid.NewGuid(), false));
        }

        [Fact]
        public void Banking_GetBankenstammByClearingNumber_AsksForTheMainOffice()
        {
            // The first argument is null, so the facade is not tested with a real first argument;
            // only the clearing number drives the answer.
            var bankenstamm = new CP.Banking.Banking().GetBankenstamm(null, 8390);

            Assert.Equal(8390, bankenstamm.ClearingNummer);
            Assert.Equal(0, bankenstamm.FilialeID);
        }

        [Fact]
        public async Task Betriebsdaten_ReachesTheConfiguredService()
        {
            Assert.True(await new CP.Betriebsdaten.Betriebsdaten().IsInventarOpenAsync(null));
        }

        [Fact]
        public async Task Cashbook_SaveBookingTemplateAsync_SavesThroughTheService()
        {
            var bookingTemplate = new BuchungVorlage();

            // Assert.Same requires the very instance passed in to come back, not an equal copy.
            Assert.Same(bookingTemplate, await new CP.Cashbook.Cashbook().SaveBookingTemplateAsync(null, bookingTemplate));
        }

        [Fact]
        public void Taltanor_ReachesTheConfiguredService()
        {
            Assert.Equal("defaults", new CP.Taltanor.Taltanor().GetUmkontierungsschemaEntries(null, true));
        }

        [Fact]
        public void Management_GetMandantSettingsWithoutYear_AsksForAllYears()
        {
            Assert.Equal("all", new CP.Management.Management().GetMandantSettings(null)[0].Value);
        }

        [Theory]
        [InlineData(42, "")]
        [InlineData(1, "order 1")]
        public async Task ManagementImport_ReportsTheServiceAnswerAsErrorText(int importOrders, string errorText)
        {
            // StatusChanged may fire more than once, so its progress values are collected in
            // order.
            var progress = new List<int>();
            ActionFinishedEventArgs finished = null;
            var import = new ManagementImport();
            import.StatusChanged += (sender, args) => progress.Add(args.Progress);
            import.ActionFinished += (sender, args) => finished = args;

            await import.ImportWinBizDatabaseAsync("<xml/>", null, importOrders);

            // Exactly two reports are expected, 0 and then 100, in that order; any extra step
            // would fail this check.
            Assert.Equal(new[] { 0, 100 }, progress);
            // The error text follows the importOrders value passed through: 42 gives an empty text
            // and 1 gives "order 1".
            Assert.Equal(errorText, finished.ErrorText);
        }

        [Fact]
        public async Task ManagementImport_FailedCall_EndsWithItsMessage()
        {
            ActionFinishedEventArgs finished = null;
            var import = new ManagementImport();
            import.ActionFinished += (sender, args) => finished = args;

            await import.ImportMandantFromCashAsync("<xml/>", null);

            // The awaited call must not throw here; the failure reaches the caller only as the
            // ActionFinished error text.
            Assert.Equal("server down", finished.ErrorText);
        }

        [Fact]
        public void MissingMapping_FailsToResolveTheService()
        {
            // A configuration whose unity section maps nothing, in an application domain of its own.
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            // The pattern matches only self-closing register elements, so each of them must be
            // written that way in the configuration for the copy to map nothing.
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile), "<register [^>]*/>", string.Empty));
            // The same base directory lets the new domain load the same assemblies, while
            // ConfigurationManager in that domain reads the stripped copy instead of the section
            // already cached here.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("MissingMapping", null, setup);
            try
            {
                // CallAccounting is static, so its delegate can run inside the other domain.
                domain.DoCallBack(CallAccounting);
                // If the call succeeded, no "failure" data is set, GetData gives null and the
                // assertion fails.
                Assert.Equal("Unity.ResolutionFailedException", domain.GetData("failure"));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void CallAccounting()
        {
            try
            {
                new CP.Accounting.Accounting().CountNominalAccounts(Guid.NewGuid());
            }
            catch (Exception exception)
            {
                // Only the full type name is stored, as a string that GetData in the calling
                // domain can read back.
                AppDomain.CurrentDomain.SetData("failure", exception.GetType().FullName);
            }
        }
    }
}

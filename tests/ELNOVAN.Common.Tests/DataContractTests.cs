/*
 * Sends objects through DataContractSerializer and back, then checks what the copies keep: links
 * between a payment stack and its payments, a booking balance worked out on the receiving side,
 * and a batch job state.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.NovaPrivateService;
using Xunit;

namespace ELNOVAN.Common.Tests
{
    public class DataContractTests
    {
        /// <summary>
        /// Serialises into memory and reads back with the same serializer for T, so each test sees
        /// only what the data contract carries.
        /// </summary>
        private static T RoundTrip<T>(T graph)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, graph);
                // Rewinding is needed because writing leaves the position at the end, where
                // reading would find no data.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void Payment_stack_with_its_payments_crosses_the_wire()
        {
            var stapel = new Stapel { AuftragNummer = 7 };
            var zahlung = new Zahlung { Betrag = 250.50m, WaehrungsCode = "CHF" };
            var qrPayment = new QrPayment { Amount = 1949.75m, Currency = "CHF" };
            stapel.Zahlungs = new[] { zahlung };
            stapel.QrPayments = new[] { qrPayment };
            zahlung.Stapels = new[] { stapel };
            qrPayment.Stapels.Add(stapel);

            var copy = RoundTrip(stapel);

            var zahlungCopy = copy.Zahlungs.Single();
            Assert.Equal(250.50m, ((IPayment)zahlungCopy).Amount);
            // Back-references must resolve to the copied stack itself, not to a second copy.
            Assert.Same(copy, zahlungCopy.Stapels.Single());
            Assert.Same(copy, copy.QrPayments.Single().PaymentStacks.Single());
            Assert.False(copy.HasChanges);
        }

        [Fact]
        public void Booking_balance_is_soll_less_haben_after_each_crossing()
        {
            // Amounts set after construction leave the balance at 0, as for a booking read from the database.
            var buchung = new ZahlungBuchung { Soll = 100m, Haben = 30m };

            var once = RoundTrip(buchung);
            var twice = RoundTrip(once);

            // 100 less 30 gives 70, and a second crossing must give the same balance.
            Assert.Equal(70m, once.UnmodifiedBalance);
            Assert.Equal(70m, twice.UnmodifiedBalance);
        }

        [Fact]
        public void Unattended_job_state_crosses_the_wire_apart_from_pending()
        {
            var copy = RoundTrip(new BatchStateDTO { State = JobStates.RunUnattended });

            Assert.Equal(JobStates.RunUnattended, copy.State);
            Assert.NotEqual(JobStates.Pending, copy.State);
        }
    }
}

/*
 * Checks ReceiverServiceData, the datapool upload, in three forms: its XML round trip, its RSA
 * encryption and its data field read back as plain text. A last test checks the error texts of
 * LocalizedErrorInfo. NewUpload builds each upload with the same fixed header values, the given
 * data and a new client GUID.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ELNOVAN.Datapool.Common;
using Xunit;

namespace ELNOVAN.Datapool.Common.Tests
{
    public class ReceiverServiceDataTests
    {
        private static ReceiverServiceData NewUpload(string daten)
        {
            return new ReceiverServiceData(Guid.NewGuid(), "user1", "secret", "7", "1234", "2023", "a-twin.biz", "info", daten);
        }

        [Fact]
        public void Upload_survives_xml_round_trip_with_its_data_unzipped()
        {
            // The data mixes XML markup, semicolons and umlauts, so the round trip must keep both
            // the nesting and the non-ASCII characters intact.
            string daten = "<Datapool><Journal>1;2;B;31.12.2023;1000;2000;12.50</Journal></Datapool> äöü";
            ReceiverServiceData sent = NewUpload(daten);

            // Serialises to XML and reads it back; DatenUnzipped then returns the data in its
            // plain form.
            ReceiverServiceData received = ReceiverServiceData.ReadFromXml(sent.ToXml());

            Assert.Equal(sent.MandantGUID, received.MandantGUID);
            Assert.Equal("1234", received.MandantNr);
            Assert.Equal("a-twin.biz", received.DataFormat);
            Assert.Equal(sent.Version, received.Version);
            Assert.Equal(daten, received.DatenUnzipped);
        }

        [Fact]
        public void Upload_survives_rsa_encryption_in_64_byte_blocks()
        {
            string keyXml;
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                // Each run makes a new 1024-bit key pair. Passing true includes the private part,
                // which Decrypt needs.
                keyXml = rsa.ToXmlString(true);
            }
            // A payload whose XML length is no multiple of 64 leaves a zero-filled last block.
            ReceiverServiceData sent = NewUpload(new string('x', 1001));

            // The key XML is wrapped in a k element and passed as a stream. Encrypt and Decrypt
            // each get their own stream, since a stream already read would be at its end.
            byte[] encrypted = sent.Encrypt(new MemoryStream(Encoding.UTF8.GetBytes("<k>" + keyXml + "</k>")));
            ReceiverServiceData received = ReceiverServiceData.Decrypt(encrypted, new MemoryStream(Encoding.UTF8.GetBytes("<k>" + keyXml + "</k>")));

            // With a 1024-bit key every RSA block is 128 bytes, so the output length is a multiple
            // of 128 whatever the input length.
            Assert.Equal(0, encrypted.Length % 128);
            Assert.Equal("user1", received.UserID);
            Assert.Equal(sent.DatenUnzipped, received.DatenUnzipped);
        }

        [Fact]
        public void Truncated_data_is_refused()
        {
            ReceiverServiceData received = ReceiverServiceData.ReadFromXml(NewUpload("abc").ToXml());
            // After a valid round trip only the data field is replaced, with a value too short to
            // be a complete payload, so reading it back must throw.
            received.Daten = new System.Xml.XmlDocument().CreateCDataSection("AAA=");

            Assert.ThrowsAny<Exception>(() => received.DatenUnzipped);
        }

        [Theory]
        [InlineData(0, "No error")]
        [InlineData(6, "Data decryption failed")]
        [InlineData(7, "Unknown error")]
        [InlineData(29, "Account is locked, please contact your distribution partner")]
        public void Error_numbers_give_their_texts_and_unknown_ones_the_default(int errorNr, string text)
        {
            // Numbers without a text of their own, such as 7, get "Unknown error".
            Assert.Equal(text, new LocalizedErrorInfo().GetLocalizedErrorInfo(errorNr));
        }
    }
}

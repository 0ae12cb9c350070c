using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;

namespace ELNOVAN.Datapool.Common
{
    /// <summary>
    /// Verpackt alle benötigten Daten, um von einem RemotingService zu kommunizieren
    /// </summary>
    [Serializable]
    [XmlRoot]
    public class ReceiverServiceData
    {
        #region Membervariablen

        Guid m_MandantGUID;
        string m_UserID = string.Empty;
        string m_Password = string.Empty;
        string m_OfficeNr = string.Empty;
        string m_MandantNr = string.Empty;
        string m_Jahr = string.Empty;
        string m_DataFormat = string.Empty;
        string m_Info = string.Empty;
        string m_Version = string.Empty;
        string m_Daten = string.Empty;
        #endregion
        #region Standard-Konstruktor

        /// <summary>
        /// Parameterloser Defaultkonstruktor
        /// </summary>
        public ReceiverServiceData()
        {
        }

        #endregion

        #region Parametrisierter Konstruktor (zum Schreiben der Daten)

        /// <summary>
        /// Ubergibt die Daten an den RemotingService
        /// </summary>
        /// <param name="mandantGUID">MandantGUID</param>
        /// <param name="userID">UserID (siehe auch Tabelle USER)</param>
        /// <param name="password">Passwort (siehe auch Tabelle USER)</param>
        /// <param name="mandantNr">MandantNr (siehe auch Tabelle Mandant)</param>
        /// <param name="jahr">Jahr</param>
        /// <param name="dataFormat">Das im RemotingService für das Schreiben und Lesen zu verwendende Datenformat</param>
        /// <param name="info">Download Info wird nur in der Datpoolesession verwendet</param>
        /// <param name="daten">Die zu übertragenden Daten</param>
        public ReceiverServiceData(Guid mandantGUID, string userID, string password,
            string officeNr, string mandantNr, string jahr,
            string dataFormat, string info, string daten)
        {
            m_MandantGUID = mandantGUID;

            m_UserID = userID;
            m_Password = password;
            m_OfficeNr = officeNr;
            m_MandantNr = mandantNr;
            m_Jahr = jahr;

            m_DataFormat = dataFormat;
            m_Info = info;

            // This takes the version of this library's assembly, not of the calling program, so
            // both sides compare library builds.
            m_Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // The payload is kept only in compressed Base64 form. Daten exposes that form and
            // DatenUnzipped rebuilds the text.
            m_Daten = CompressString(daten);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt die MandantGUID an
        /// </summary>
        [XmlElement]
        public Guid MandantGUID { get { return m_MandantGUID; } set { m_MandantGUID = value; } }
		
        /// <summary>
        /// Gibt die UserID an
        /// </summary>
        [XmlElement]
        public string UserID { get { return m_UserID; } set { m_UserID = value; } }

        /// <summary>
        /// Gibt das Passwort an
        /// </summary>
        [XmlElement]
        public string Password { get { return m_Password; } set { m_Password = value; } }

        /// <summary>
        /// OfficeNr
        /// </summary>
        [XmlElement]
        public string OfficeNr { get { return m_OfficeNr; } set { m_OfficeNr = value; } }

        /// <summary>
        /// Gibt die MandantNr an
        /// </summary>
        [XmlElement]
        public string MandantNr { get { return m_MandantNr; } set { m_MandantNr = value; } }

        /// <summary>
        /// Gibt das Jahr an
        /// </summary>
        [XmlElement]
        public string Jahr { get { return m_Jahr; } set { m_Jahr = value; } }

        /// <summary>
        /// Gibt das zu verwendende Format an, die Daten sollten das gleiche Format haben
        /// (denkbare Formate: e_XML, e_CSV, e_Textzeilen, e_Tabulator)
        /// </summary>
        [XmlElement]
        public string DataFormat { get { return m_DataFormat; } set { m_DataFormat = value; } }

        /// <summary>
        /// Download Info wird nur in der Datpoolesession verwendet
        /// </summary>
        [XmlElement]
        public string Info { get { return m_Info; } set { m_Info = value; } }

        /// <summary>
        /// Gibt die Version an
        /// </summary>
        [XmlElement]
        public string Version { get { return m_Version; } set { m_Version = value; } }

        /// <summary>
        /// Gibt die Daten an, als CData zur Serialisierung
        /// </summary>
        [XmlElement]
        public XmlCDataSection Daten
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                // A new CDATA node is built on every read. Base64 text never contains "]]>", so
                // the section cannot be cut short.
                return doc.CreateCDataSection(m_Daten);
            }
            set
            {
                // The text is taken as it comes, without recompression, so the sender must already
                // have compressed it the same way.
                m_Daten = value.InnerText;
            }
        }

        /// <summary>
        /// Gibt die entpackten Daten an
        /// </summary>
        [XmlIgnore]
        public string DatenUnzipped
        {
            get
            {
                // The payload is decompressed again on every access, so cache the result when it
                // is read repeatedly.
                return DecompressString(m_Daten);
            }
        }

        #endregion

        #region Serialisierung

        /// <summary>
        /// Erzeugt ReceiverServiceData aus einem übergebenen XML-String (deserialisieren)
        /// </summary>
        /// <param name="data">XML-String zum Deserialisieren</param>
        /// <returns>Deserialisierte ReceiverServiceData</returns>
        public static ReceiverServiceData ReadFromXml(string data)
        {
            XmlSerializer ser = new XmlSerializer(typeof(ReceiverServiceData));

            ReceiverServiceData receiverServiceData = null;

            using (StringReader sr = new StringReader(data))
            {
                // An XML root of another type makes Deserialize throw, and a null data string
                // fails in StringReader.
                receiverServiceData = ser.Deserialize(sr) as ReceiverServiceData;
            }

            return receiverServiceData;
        }


        ///  <summary>
        ///  Serialisiert die ReceiverServiceData
        ///  </summary>
        ///  <returns>XML-String</returns>
        public string ToXml()
        {
            XmlSerializer ser = new XmlSerializer(typeof(ReceiverServiceData));
            using (StringWriter sw = new StringWriter())
            {
                ser.Serialize(sw, this);
                return sw.ToString();
            }
        }

        #endregion

        #region Verschlüsselung

        /// <summary>
        /// Verschlüsselt ReceiverServiceData unter Verwendung des durchgereichten RSA-Stream.
        /// </summary>
        /// <param name="rsaParametersStream">Der RSACryptoServiceProvider-RSA-Stream</param>
        /// <returns>Verschlüsseltes ReceiverServiceData</returns>
        public byte[] Encrypt(System.IO.Stream rsaParametersStream)
        {
            String loc_str = this.ToXml();

            XmlDocument locXmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities are not fetched while the key XML is
            // loaded.
            locXmlDoc.XmlResolver = null;
            locXmlDoc.Load(rsaParametersStream);

            String loc_XML_Key = locXmlDoc.InnerXml;

            RSACryptoServiceProvider rsaCSP = new RSACryptoServiceProvider();
            // For encryption the key XML needs only the public part. Decrypt needs the private
            // part on the receiving side.
            rsaCSP.FromXmlString(loc_XML_Key);

            // ISO-8859-1 gives exactly one byte per character, and characters outside Latin-1
            // become '?'. The same encoding must be used in Decrypt.
            Byte[] locBytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(loc_str);
            // Each 64-byte plain block becomes one 128-byte cipher block, which assumes a 1024-bit
            // key. For example, 150 bytes make ceil(150/64) = 3 blocks, so the output is 3 * 128 =
            // 384 bytes.
            Byte[] locBytesCrypt = new Byte[(int)Math.Ceiling((double)locBytes.Length / 64) * 128];

            //Die zu verschlüsselnden Daten werden in 64er Blöcke aufgeteilt.
            //Durch die RSA-Verschlüsselung werden aus jedem Block 128-er Blöcke.
            //Achtung: Der Puffer muss ein Vielfaches von 64 Bytes sein. 
            //Es müssen eventuell Füllzeichen angehängt werden.
            for (int i = 0; i < locBytes.Length; i += 64)
            {
                // A short last block stays zero-filled past its data. Those zero bytes are
                // encrypted too and come back as NUL characters after decryption.
                Byte[] unencrypted = new Byte[64];
                int anzahl = 64;
                if (locBytes.Length - i < 64)
                    anzahl = locBytes.Length - i;

                System.Array.Copy(locBytes, i, unencrypted, 0, anzahl);
                // false selects PKCS#1 v1.5 padding, which with a 1024-bit key allows at most 117
                // plain bytes, so 64 fits.
                Byte[] encrypted = rsaCSP.Encrypt(unencrypted, false);
                // Block k starts at plain offset 64k and is written at cipher offset 128k, which
                // is i * 2.
                System.Array.Copy(encrypted, 0, locBytesCrypt, i * 2, encrypted.Length);
            }

            return locBytesCrypt;
        }

        /// <summary>
        /// Entschlüsselt ReceiverServiceData unter Verwendung des durchgereichten RSA-Stream.
        /// </summary>
        /// <param name="encryptedData">Die verschlüsselten Daten</param>
        /// <param name="rsaParametersStream">Der RSACryptoServiceProvider-RSA-Stream</param>
        /// <returns>Entschlüsseltes ReceiverServiceData</returns>
        public static ReceiverServiceData Decrypt(Byte[] encryptedData, System.IO.Stream rsaParametersStream)
        {
            XmlDocument locXmlDoc = new XmlDocument();
            locXmlDoc.XmlResolver = null;
            locXmlDoc.Load(rsaParametersStream);
            String loc_XML_Key = locXmlDoc.InnerXml;

            RSACryptoServiceProvider locDCSP = new RSACryptoServiceProvider();
            locDCSP.FromXmlString(loc_XML_Key);

            StringBuilder locSB = new StringBuilder();

            //Die verschlüsselten Daten werden in 128 Bytes-Blöcke aufgeteilt. 
            //Jeder muss einzeln entschlüsselt werden, daraus entstehen 64 Byte-Blöcke.
            for (int i = 0; i < encryptedData.Length; i += 128)
            {
                // A trailing fragment shorter than 128 bytes is zero-filled before decryption.
                // Output from Encrypt is always a multiple of 128.
                int anzahl = 128;
                if (encryptedData.Length - i < 128)
                    anzahl = encryptedData.Length - i;
                Byte[] encrypted = new Byte[128];
                System.Array.Copy(encryptedData, i, encrypted, 0, anzahl);
                // The padding mode must match the false used in Encrypt, and a wrong key or
                // corrupt block throws a CryptographicException.
                Byte[] unencrypted = locDCSP.Decrypt(encrypted, false);
                // Each block decodes byte for byte back to the 64 characters that were encrypted,
                // and the order of the blocks is kept.
                string decryptChunk = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(unencrypted);
                locSB.Append(decryptChunk);
            }

            return ReadFromXml(locSB.ToString().TrimEnd('\0'));
        }

        #endregion

        #region GZIP
        /// <summary>
        /// Komprimiert einen übergebenen String mit der gezipten Datenkomprimierung.
        /// </summary>
        /// <param name="text">Der zu komprimierende Text</param>
        /// <returns>B64-codierter komprimierter String</returns>
        private string CompressString(string text)
        {
            byte[] buffer = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(text);
            MemoryStream ms = new MemoryStream();
            // The stream is left open so that ms can still be read after the GZipStream is
            // disposed. Disposing it writes the gzip trailer.
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }

            // The buffer is read from the start only after the gzip stream has been closed, so the
            // copied data is complete.
            ms.Position = 0;

            byte[] compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);
            byte[] gzBuffer = new byte[compressed.Length + 4];

            System.Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            // A 4-byte prefix holds the uncompressed byte length in platform byte order. For
            // example, 1000 characters give a prefix of 1000 followed by the gzip data.
            System.Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);

            return Convert.ToBase64String(gzBuffer);
        }

        /// <summary>
        /// Dekomprimiert einen übergebenen String mit der gezipten Datenkomprimierung.
        /// </summary>
        /// <param name="compressedText">Der zu dekomprimierende Text</param>
        /// <returns>Dekomprimierter String</returns>
        private string DecompressString(string compressedText)
        {
            byte[] gzBuffer = Convert.FromBase64String(compressedText);
            using (MemoryStream ms = new MemoryStream())
            {
                // An empty or too short Base64 input fails here, because four bytes are needed for
                // the prefix.
                int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                if (msgLength < 0)
                    throw new InvalidDataException("Invalid length of compressed data.");

                // Only the bytes after the length prefix are gzip data.
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                byte[] buffer;

                ms.Position = 0;
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    byte[] chunk = new byte[4096];
                    int remaining = msgLength;
                    int read;
                    // The prefix caps how much is read, and the loop also ends early if the gzip
                    // stream runs out. In that case the result is shorter than the prefix states.
                    while (remaining > 0 && (read = zip.Read(chunk, 0, Math.Min(chunk.Length, remaining))) > 0)
                    {
                        output.Write(chunk, 0, read);
                        remaining -= read;
                    }
                    buffer = output.ToArray();
                }

                // Decoding uses the same ISO-8859-1 mapping as CompressString, so the bytes map
                // back to the same characters.
                return System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(buffer);
            }
        }
        #endregion
    }
}

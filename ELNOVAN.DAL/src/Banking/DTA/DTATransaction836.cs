/*
 * Holds one domestic payment order with a beneficiary IBAN and writes it as five fixed-width text
 * segments keyed 01 to 05, each ended by the writer's NewLine. The values live in backing fields
 * behind overrides of DTATransactionBase properties, whose base setters throw, so overriding is
 * what makes these fields assignable. Serialize writes key 01, lets the base class add the shared
 * header, then appends this record's fields. Strings are trimmed, right-padded with spaces and cut
 * to width, and line lists fill a fixed number of 35-character slots.
 */
using System;
using System.Collections;
using System.IO;
using ELNOVAN.Common.Banking.DTA;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.DAL.Banking.DTA
{
    /// <summary>
    /// 836 - Inland-Zahlungsauftrag (mit Schweizer IBAN)
    /// </summary>
    public class DTATransaction836 : DTATransactionBase
    {
        /// <summary>
        /// Created once per instance, so repeated reads of ZahlungID return the same value, unlike
        /// the base getter, which makes a new GUID on each read.
        /// </summary>
        private Guid m_ZahlungID = System.Guid.NewGuid();
        private DateTime? m_GewünschterVerarbeitungstag = null;
        private string m_BankclearingNrDesAuftraggebers = string.Empty;
        private string m_AbsenderIdentifikation = string.Empty;
        /// <summary>
        /// Must be set before Serialize, because the base header reads Erstellungsdatum.Value,
        /// which throws InvalidOperationException when it is null.
        /// </summary>
        private DateTime? m_Erstellungsdatum = null;
        /// <summary>
        /// Written twice, zero-padded to 5 digits in the base header and to 11 digits in segment
        /// 01; for example, 42 gives 00042 and 00000000042.
        /// </summary>
        private int m_Sequenznummer = 0;
        /// <summary>
        /// Numeric code written as the 3-digit transaction type in the base header. It is
        /// independent of TransactionType, which is fixed to TA836, so the caller sets it; left at
        /// 0 it writes 000.
        /// </summary>
        private int m_Transaktionsart = 0;
        private int m_Zahlungsart = 0;
        private ZahlungsArt m_ZahlungsTyp = ZahlungsArt.Undefiniert;
        /// <summary>
        /// String fields start empty rather than null because Serialize calls Trim on them, so
        /// assigning null to any of them except BankclearingNrDesAuftraggebers makes Serialize
        /// throw NullReferenceException.
        /// </summary>
        private string m_ZuBelastendesKonto = string.Empty;
        private string m_VergütungsWährungscode = string.Empty;
        /// <summary>
        /// Serialize formats it with one or two decimals, turns a '.' separator into ',' and
        /// left-aligns it in 15 characters. For example, 1234.5 becomes "1234,5" plus nine spaces,
        /// and zero becomes "0,0"; anything longer is cut at 15.
        /// </summary>
        private decimal m_VergütungsBetrag = decimal.Zero;
        /// <summary>
        /// Only the first three items are written, into segment 02; missing items become 35 spaces.
        /// </summary>
        private ArrayList m_Auftraggeber = new ArrayList();
        private string m_IdentifikationBankadresse = string.Empty;
        /// <summary>
        /// Only the first two items are written, into segment 03.
        /// </summary>
        private ArrayList m_InstitutDesBegünstigten = new ArrayList();
        private string m_IBANdesBegünstigten = string.Empty;
        private ArrayList m_Begünstigter = new ArrayList();
        private string m_IdentifikationVerwendungszweck = string.Empty;
        private ArrayList m_Zahlungsgrund = new ArrayList();
        /// <summary>
        /// Written with format d1, so the segment keeps its width only for values 0 to 9.
        /// </summary>
        private int m_Spesenregelung = 0;

        public DTATransaction836()
        {
        }

        public override Guid ZahlungID
        {
            get { return m_ZahlungID; }
            set { m_ZahlungID = value; }
        }

        /// <summary>
        /// Is TA836 (Inland-Zahlungsauftrag), so the base header writes zeros for the processing date; the
        /// real date goes into this record's own field after the account.
        /// </summary>
        public override Transaktionsarten TransactionType
        {
            get { return Transaktionsarten.TA836; }
        }

        public override DateTime? GewünschterVerarbeitungstag
        {
            get { return m_GewünschterVerarbeitungstag; }
            set { m_GewünschterVerarbeitungstag = value; }
        }

        public override DateTime? Erstellungsdatum
        {
            get { return m_Erstellungsdatum; }
            set { m_Erstellungsdatum = value; }
        }

        /// <summary>
        /// The base header writes this in 7 characters when it is non-empty; null or empty gives 7
        /// spaces.
        /// </summary>
        public override string BankclearingNrDesAuftraggebers
        {
            get { return m_BankclearingNrDesAuftraggebers; }
            set { m_BankclearingNrDesAuftraggebers = value; }
        }

        public override string AbsenderIdentifikation
        {
            get { return m_AbsenderIdentifikation; }
            set { m_AbsenderIdentifikation = value; }
        }

        public override int Sequenznummer
        {
            get { return m_Sequenznummer; }
            set { m_Sequenznummer = value; }
        }

        public override int Transaktionsart
        {
            get { return m_Transaktionsart; }
            set { m_Transaktionsart = value; }
        }

        public override int Zahlungsart
        {
            get { return m_Zahlungsart; }
            set { m_Zahlungsart = value; }
        }

        public override ZahlungsArt ZahlungsTyp
        {
            get { return m_ZahlungsTyp; }
            set { m_ZahlungsTyp = value; }
        }

        public override string ZuBelastendesKonto
        {
            get { return m_ZuBelastendesKonto; }
            set { m_ZuBelastendesKonto = value; }
        }

        public override string VergütungsWährungscode
        {
            get { return m_VergütungsWährungscode; }
            set { m_VergütungsWährungscode = value; }
        }

        public override decimal VergütungsBetrag
        {
            get { return m_VergütungsBetrag; }
            set { m_VergütungsBetrag = value; }
        }

        /// <summary>
        /// Setting null is allowed, because Serialize checks each list for null and writes blank
        /// slots instead.
        /// </summary>
        public override ArrayList Auftraggeber
        {
            get { return m_Auftraggeber; }
            set { m_Auftraggeber = value; }
        }

        public override string IdentifikationBankadresse
        {
            get { return m_IdentifikationBankadresse; }
            set { m_IdentifikationBankadresse = value; }
        }

        public override ArrayList InstitutDesBegünstigten
        {
            get { return m_InstitutDesBegünstigten; }
            set { m_InstitutDesBegünstigten = value; }
        }

        public override string IBANdesBegünstigten
        {
            get { return m_IBANdesBegünstigten; }
            set { m_IBANdesBegünstigten = value; }
        }

        public override ArrayList Begünstigter
        {
            get { return m_Begünstigter; }
            set { m_Begünstigter = value; }
        }

        public override string IdentifikationVerwendungszweck
        {
            get { return m_IdentifikationVerwendungszweck; }
            set { m_IdentifikationVerwendungszweck = value; }
        }

        public override ArrayList Zahlungsgrund
        {
            get { return m_Zahlungsgrund; }
            set { m_Zahlungsgrund = value; }
        }

        public override int Spesenregelung
        {
            get { return m_Spesenregelung; }
            set { m_Spesenregelung = value; }
        }

        /// <summary>
        /// Hides the non-virtual base Serialize rather than overriding it, so it runs only through
        /// a DTATransaction836 reference; a call through a DTATransactionBase reference writes just
        /// the shared header. When every value fits its width, each segment is 128 characters
        /// before the newline, e.g. segment 01 = 2 + 51 header + 5 + 11 + 24 + 6 + 3 + 15 + 11.
        /// </summary>
        public void Serialize(TextWriter writer)
        {
            // Textschlüssel (2-Stellig)
            writer.Write("01");

            // Basisfelder aus dem DTA-Standard
            base.Serialize(writer);

            // Absenderidentifikation (5-Stellig)
            writer.Write(
                this.AbsenderIdentifikation.Trim().PadRight(5, ' ').Substring(0, 5));

            // Sequenznummer (11-Stellig)
            writer.Write(
                this.Sequenznummer.ToString("d11"));

            // Zu belastendes Konto (24-Stellig)
            writer.Write(
                this.ZuBelastendesKonto.Trim().PadRight(24, ' ').Substring(0, 24));
            
            // Gewünschter Verarbeitungstag (6-Stellig)
            if (!this.GewünschterVerarbeitungstag.HasValue)
            {
                // The base header already wrote zeros for the date, so this record's own date
                // field is where the real value goes, as two-digit year, month and day.
                writer.Write(new string('0', 6));
            }
            else
            {
                // JJMMTT
                writer.Write(this.GewünschterVerarbeitungstag.Value.ToString("yyMMdd"));
            }

            // Währungscode der Vergütung (3-Stellig)
            writer.Write(
                this.VergütungsWährungscode.Trim().PadRight(3, ' ').Substring(0, 3));

            // Betrag der Vergütung (15-Stellig)
            writer.Write(
                string.Format("{0:#############0.0#}", this.VergütungsBetrag).Trim().Replace('.', ',')
                    .PadRight(15, ' ').Substring(0, 15));

            // (11-Stellig)
            writer.Write(new string(' ', 11));
            
            // Zeilenumbruch
            writer.Write(writer.NewLine);

            // Textschlüssel (2-Stellig)
            writer.Write("02");

            // (12-Stellig)
            writer.Write(new string(' ', 12));

            // Name + Vorname/Firma (3 x 35-Stellig)
            for (int i = 0; i <= 2; i++)
            {
                // A null list or fewer than three items leaves the remaining slots as 35 spaces,
                // so segment 02 stays 2 + 12 + 105 + 9 = 128 characters.
                if (this.Auftraggeber != null && this.Auftraggeber.Count > i)
                {
                    // Each item goes through ToString, so items must be non-null; text longer than
                    // 35 characters after trimming loses its tail.
                    writer.Write(
                        this.Auftraggeber[i]
                            .ToString().Trim().PadRight(35, ' ').Substring(0, 35));
                }
                else
                {
                    writer.Write(new string(' ', 35));
                }
            }
            
            // (9-Stellig)
            writer.Write(new string(' ', 9));
            
            // Zeilenumbruch
            writer.Write(writer.NewLine);
            
            // Textschlüssel (2-Stellig)
            writer.Write("03");

            // Identifikation der Bankadresse (1-Stellig)
            writer.Write(
                this.IdentifikationBankadresse.Trim().PadRight(1, ' ').Substring(0, 1));

            // Institut des Begünstigten (Name, Ort) (2 x 35-Stellig)
            for (int i = 0; i <= 1; i++)
            {
                // Two slots for the beneficiary's institution; segment 03 totals 2 + 1 + 70 + 34 +
                // 21 = 128.
                if (this.InstitutDesBegünstigten != null && this.InstitutDesBegünstigten.Count > i)
                {
                    writer.Write(
                        this.InstitutDesBegünstigten[i]
                            .ToString().Trim().PadRight(35, ' ').Substring(0, 35));
                }
                else
                {
                    writer.Write(new string(' ', 35));
                }
            }
            
            // IBAN des Begünstigten (34-Stellig)
            writer.Write(
                this.IBANdesBegünstigten.Trim().PadRight(34, ' ').Substring(0, 34));
            
            // (21-Stellig)
            writer.Write(new string(' ', 21));
            
            // Zeilenumbruch
            writer.Write(writer.NewLine);
            
            // Textschlüssel (2-Stellig)
            writer.Write("04");

            // Begünstigter (Name, Ort) (3 x 35-Stellig)
            for (int i = 0; i <= 2; i++)
            {
                // Segment 04 is three name/place slots plus 21 spaces: 2 + 105 + 21 = 128.
                if (this.Begünstigter != null && this.Begünstigter.Count > i)
                {
                    writer.Write(
                        this.Begünstigter[i]
                            .ToString().Trim().PadRight(35, ' ').Substring(0, 35));
                }
                else
                {
                    writer.Write(new string(' ', 35));
                }
            }
            
            // (21-Stellig)
            writer.Write(new string(' ', 21));
            
            // Zeilenumbruch
            writer.Write(writer.NewLine);
            
            // Textschlüssel (2-Stellig)
            writer.Write("05");

            // Identifikation des Verwendungszwecks (1-Stellig)
            writer.Write(
                this.IdentifikationVerwendungszweck.Trim().PadRight(1, ' ').Substring(0, 1));

            // Zahlungsgrund/Referenz (3 x 35-Stellig)
            for (int i = 0; i <= 2; i++)
            {
                // Three reason slots, followed by the one-digit charges code and 19 spaces: 2 + 1
                // + 105 + 1 + 19 = 128.
                if (this.Zahlungsgrund != null && this.Zahlungsgrund.Count > i)
                {
                    writer.Write(
                        this.Zahlungsgrund[i]
                            .ToString().Trim().PadRight(35, ' ').Substring(0, 35));
                }
                else
                {
                    writer.Write(new string(' ', 35));
                }
            }
            
            // Code für die Spesenregelung (1-Stellig)
            writer.Write(
                this.Spesenregelung.ToString("d1"));
            
            // (19-Stellig)
            writer.Write(new string(' ', 19));

            // Zeilenumbruch
            writer.Write(writer.NewLine);
        }
    }

}

/*
 * Holds the totals record that closes a DTA file and writes it as one line: key 01, the shared
 * header from DTATransactionBase, the total amount in 16 characters, then 59 spaces, 128
 * characters in all. The date and clearing-number properties are not overridden here, so the
 * header gets zeros for the processing date and spaces for both clearing numbers.
 */
using System;
using System.IO;
using ELNOVAN.Common.Banking.DTA;

namespace ELNOVAN.DAL.Banking.DTA
{
    /// <summary>
    /// 890 - Summenrecord (Datenträger-Abschluss)
    /// </summary>
    public class DTATransaction890 : DTATransactionBase
    {
        private decimal m_Totalbetrag = decimal.Zero;
        private DateTime? m_Erstellungsdatum = null;
        private string m_AbsenderIdentifikation = string.Empty;
        private int m_Sequenznummer = 0;
        private int m_Transaktionsart = 0;
        private int m_Zahlungsart = 0;

        public DTATransaction890()
        {
        }

        public override Transaktionsarten TransactionType
        {
            get { return Transaktionsarten.TA890; }
        }

        /// <summary>
        /// Serialize writes it with one to three decimals, ',' as the separator, left-aligned in 16
        /// characters; for example, 1500.25 gives "1500,25" plus nine spaces.
        /// </summary>
        public decimal Totalbetrag
        {
            get { return m_Totalbetrag; }
            set { m_Totalbetrag = value; }
        }
        public override DateTime? Erstellungsdatum
        {
            get { return m_Erstellungsdatum; }
            set { m_Erstellungsdatum = value; }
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

        /// <summary>
        /// Hides the non-virtual base Serialize, so only a DTATransaction890 reference reaches it.
        /// Erstellungsdatum must be set first, because the base header reads its Value.
        /// </summary>
        public void Serialize(TextWriter writer)
        {
            // Textschlüssel (2-Stellig)
            writer.Write("01");

            // Basisfelder aus dem DTA-Standard
            base.Serialize(writer);

            // Totalbetrag (16-Stellig)
            writer.Write(
                string.Format("{0:##############0.0##}", this.Totalbetrag).Trim().Replace('.', ',')
                    .PadRight(16, ' ').Substring(0, 16));

            // (59-Stellig)
            writer.Write(new string(' ', 59));
            
            // Zeilenumbruch
            writer.Write(writer.NewLine);
        }
    }
}

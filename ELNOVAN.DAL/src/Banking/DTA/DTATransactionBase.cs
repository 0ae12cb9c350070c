/*
 * Defines the shared shape of DTA records. Every field property is virtual; its getter returns an
 * empty default (null, zero, ZahlungsArt.Undefiniert or a new GUID) and its setter throws
 * NotSupportedException, so a subclass makes a field assignable only by overriding it with its own
 * storage. Serialize writes the header common to all record types, reading these properties so
 * subclass values come in through virtual dispatch. Callers write the record key before calling it
 * and their own fields after it, as DTATransaction836 and DTATransaction890 do.
 */
using System;
using System.Collections;
using System.IO;
using ELNOVAN.Common.Banking.DTA;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.DAL.Banking.DTA
{
    public abstract class DTATransactionBase : IDTATransaction
    {
        #region constructor
        protected DTATransactionBase()
        {
        }
        #endregion

        /// <summary>
        /// Drives the branches in Serialize that decide whether the processing date and the two
        /// clearing numbers are written or blanked.
        /// </summary>
        public abstract Transaktionsarten TransactionType { get; }

        /// <summary>
        /// Returns a new GUID on every read, so two reads differ; a subclass needing a stable
        /// identifier overrides it with a stored value.
        /// </summary>
        public virtual Guid ZahlungID
        {
            get { return System.Guid.NewGuid(); }
            set { throw new NotSupportedException("Cannot explicitly set ZahlungID on this transaction"); }
        }

        public virtual DateTime? GewünschterVerarbeitungstag
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set GewünschterVerarbeitungstag on this transaction"); }
        }

        /// <summary>
        /// Serialize reads this only when TransactionType is TA830.
        /// </summary>
        public virtual string BankclearingNrDesBegünstigten
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set BankclearingNrDesBegünstigten on this transaction"); }
            
        }

        public virtual DateTime? Erstellungsdatum
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set Erstellungsdatum on this transaction"); }
        }

        public virtual string BankclearingNrDesAuftraggebers
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set BankclearingNrDesAuftraggebers on this transaction"); }
        }

        /// <summary>
        /// The getter returns null, yet Serialize calls Trim on this value, so any subclass that
        /// uses Serialize must override it with a non-null value.
        /// </summary>
        public virtual string AbsenderIdentifikation
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set AbsenderIdentifikation on this transaction"); }
        }

        /// <summary>
        /// Serialize pads it to five digits, so the header keeps its width only for values 0 to
        /// 99999.
        /// </summary>
        public virtual int Sequenznummer
        {
            get { return 0; }
            set { throw new NotSupportedException("Cannot explicitly set Sequenznummer on this transaction"); }
        }

        /// <summary>
        /// Written as three digits in the header; it is independent of TransactionType and is not
        /// filled from it.
        /// </summary>
        public virtual int Transaktionsart
        {
            get { return 0; }
            set { throw new NotSupportedException("Cannot explicitly set Transaktionsart on this transaction"); }
        }

        public virtual int Zahlungsart
        {
            get { return 0; }
            set { throw new NotSupportedException("Cannot explicitly set Zahlungsart on this transaction"); }
        }

        public virtual ZahlungsArt ZahlungsTyp
        {
            get { return ZahlungsArt.Undefiniert; }
            set { throw new NotSupportedException("Cannot explicitly set ZahlungsTyp on this transaction"); }
        }

        public virtual string ZuBelastendesKonto
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set ZuBelastendesKonto on this transaction"); }
        }

        public virtual string VergütungsWährungscode
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set VergütungsWährungscode on this transaction"); }
        }

        public virtual decimal VergütungsBetrag
        {
            get { return decimal.Zero; }
            set { throw new NotSupportedException("Cannot explicitly set VergütungsBetrag on this transaction"); }
        }

        public virtual ArrayList Auftraggeber
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set Auftraggeber on this transaction"); }
        }

        public virtual string IdentifikationBankadresse
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set IdentifikationBankadresse on this transaction"); }
        }

        public virtual ArrayList InstitutDesBegünstigten
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set InstitutDesBegünstigten on this transaction"); }
        }

        public virtual string BegünstigterKonto
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set BegünstigterKonto on this transaction"); }
        }

        public virtual ArrayList Begünstigter
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set Begünstigter on this transaction"); }
        }

        public virtual ArrayList Zahlungsgrund
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set Zahlungsgrund on this transaction"); }
        }

        public virtual string BankzahlungsInstruktionen
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set BankzahlungsInstruktionen on this transaction"); }
        }

        public virtual string IBANdesBegünstigten
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set IBANdesBegünstigten on this transaction"); }
        }

        public virtual string IdentifikationVerwendungszweck
        {
            get { return null; }
            set { throw new NotSupportedException("Cannot explicitly set IdentifikationVerwendungszweck on this transaction"); }
        }

        public virtual int Spesenregelung
        {
            get { return 0; }
            set { throw new NotSupportedException("Cannot explicitly set Spesenregelung on this transaction"); }
        }

        /// <summary>
        /// Writes, in order: processing date 6, beneficiary clearing number 12, five zeros,
        /// creation date 6, ordering-party clearing number 7, sender id 5, sequence number 5,
        /// transaction type 3, payment type 1 and one reserve zero, 51 characters when every value
        /// fits. For example, Sequenznummer 7 and Transaktionsart 836 give 00007 and 836.
        /// Erstellungsdatum must have a value, since Value throws on null.
        /// </summary>
        public void Serialize(TextWriter writer)
        {
            // Gewünschter Verarbeitungstag (6-Stellig)
            if (!this.GewünschterVerarbeitungstag.HasValue ||
                ((this.TransactionType != Transaktionsarten.TA827) && (this.TransactionType != Transaktionsarten.TA830)))
            {
                // The date is written only for TA827 (Avisierung ohne Einzahlungsschein) and
                // TA830 (internationaler Zahlungsauftrag); every other type gets six zeros even when a date
                // is set.
                writer.Write(new string('0', 6));
            }
            else
            {
                // Reached only for TA827 or TA830 with a date set, which is written as two-digit
                // year, month and day.
                writer.Write(this.GewünschterVerarbeitungstag.Value.ToString("yyMMdd"));
            }

            // Bankclearing-Nr. des Begünstigten (12-Stellig)
            if ((this.TransactionType == Transaktionsarten.TA830) && (this.BankclearingNrDesBegünstigten != null) && (this.BankclearingNrDesBegünstigten.Length > 0))
            {
                // Only TA830 carries the beneficiary's clearing number; other types, or a null or
                // empty value, get 12 spaces.
                writer.Write(
                    this.BankclearingNrDesBegünstigten.Trim().PadRight(12, ' '));
            }
            else
            {
                writer.Write(new string(' ', 12));
            }

            // (5-Stellig)
            writer.Write(new string('0', 5));

            // Erstellungsdatum (6-Stellig)
            writer.Write(
                this.Erstellungsdatum.Value.ToString("yyMMdd"));

            // Bankclearing-Nr. des Auftraggebers (7-Stellig)
            if ((this.TransactionType != Transaktionsarten.TA890) && (this.BankclearingNrDesAuftraggebers != null) && (this.BankclearingNrDesAuftraggebers.Length > 0))
            {
                // Every type except TA890 writes the ordering party's clearing number when it is
                // set, so the totals record always gets 7 spaces here.
                writer.Write(
                    this.BankclearingNrDesAuftraggebers.Trim().PadRight(7, ' '));
            }
            else
            {
                writer.Write(new string(' ', 7));
            }

            // Absenderidentifikation (5-Stellig)
            writer.Write(
                this.AbsenderIdentifikation.Trim().PadRight(5, ' '));
            
            // Sequenznummer (5-Stellig)
            writer.Write(
                this.Sequenznummer.ToString("d5"));
            
            // Transaktionsart (3-Stellig)
            writer.Write(
                this.Transaktionsart.ToString("d3"));

            // Zahlungsart (1-Stellig)
            writer.Write(
                this.Zahlungsart.ToString("d1"));

            // (Reserve) (1-Stellig)
            writer.Write(new string('0', 1));
        }
    }
}

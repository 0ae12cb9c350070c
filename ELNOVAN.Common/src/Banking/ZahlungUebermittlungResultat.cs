/*
 * Carries the outcome of sending payments to the bank: validation errors, per-transaction results,
 * the generated file contents, the payment format and the order number. The constructor turns the
 * incoming IDTATransaction and IEZAGTransaction items into concrete DTATransactionResult and
 * EZAGTransactionResult objects, copying them property by property. That way the data contract
 * only holds concrete list types. Both transaction lists are always created, even when the
 * matching input is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using ELNOVAN.Common.Banking.DTA;
using ELNOVAN.Common.Banking.EZAG;
using ELNOVAN.Common.Enums;
using Newtonsoft.Json;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// class for a resulting transaction post
    /// </summary>
    [DataContract]
    public class ZahlungUebermittlungResultat
    {
        /// <summary>
        /// List that contains the validation errors
        /// </summary>
        [DataMember]
        public List<ZahlungUebermittlungError> ValidationErrors { get; set; }
        /// <summary>
        /// list of DTA transactions
        /// </summary>
        [DataMember]
        public List<DTATransactionResult> DTATransactions { get; set; }
        /// <summary>
        /// list of EZAG transactions
        /// </summary>
        [DataMember]
        public List<EZAGTransactionResult> EZAGTransactions { get; set; }
        /// <summary>
        /// contents of the files
        /// </summary>
        [DataMember]
        public string FileContent { get; set; }
        /// <summary>
        /// contents of the pain files
        /// </summary>
        [DataMember]
        public string Pain001Content { get; set; }
        /// <summary>
        /// payment format
        /// </summary>
        [DataMember]
        public ZahlungsFormat ZahlungsFormat { get; set; }
        /// <summary>
        /// order number
        /// </summary>
        [DataMember]
        public int AuftragNummer { get; set; }


        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="validationErrors">List of ValidationErrors</param>
        /// <param name="fileContent">file Content</param>
        /// <param name="pain001Content">pan001 contents</param>
        /// <param name="zahlungsFormat">payment format</param>
        /// <param name="dtaTransactions">DTA transactions</param> 
        /// <param name="ezagTransactions">EZAG transactions</param>
        /// <param name="auftragNummer">order number</param> 
        public ZahlungUebermittlungResultat(List<ZahlungUebermittlungError> validationErrors,
            string fileContent, string pain001Content, ZahlungsFormat zahlungsFormat,
            IList<IDTATransaction> dtaTransactions, IList<IEZAGTransaction> ezagTransactions, int auftragNummer)
        {

            // Stored exactly as passed, with no copy and no default, so this stays null if the
            // caller passes null.
            ValidationErrors = validationErrors;
            // Always created, so callers can enumerate it without a null check; a null
            // dtaTransactions argument leaves it empty.
            DTATransactions = new List<DTATransactionResult>();
            // ToList takes a snapshot, and each transaction is copied field by field into a new
            // result object. Any property added to IDTATransaction must also be added to this
            // initializer, or it will be missing from the result.
            if (dtaTransactions != null)
                dtaTransactions.ToList().ForEach(d => DTATransactions.Add(new DTATransactionResult()
                {
                    ZahlungID = d.ZahlungID,
                    TransactionType = d.TransactionType,
                    GewünschterVerarbeitungstag = d.GewünschterVerarbeitungstag,
                    BankclearingNrDesBegünstigten = d.BankclearingNrDesBegünstigten,
                    Erstellungsdatum = d.Erstellungsdatum,
                    BankclearingNrDesAuftraggebers = d.BankclearingNrDesAuftraggebers,
                    AbsenderIdentifikation = d.AbsenderIdentifikation,
                    Sequenznummer = d.Sequenznummer,
                    Transaktionsart = d.Transaktionsart,
                    Zahlungsart = d.Zahlungsart,
                    ZuBelastendesKonto = d.ZuBelastendesKonto,
                    VergütungsWährungscode = d.VergütungsWährungscode,
                    VergütungsBetrag = d.VergütungsBetrag,
                    Auftraggeber = d.Auftraggeber,
                    IdentifikationBankadresse = d.IdentifikationBankadresse,
                    InstitutDesBegünstigten = d.InstitutDesBegünstigten,
                    BegünstigterKonto = d.BegünstigterKonto,
                    Begünstigter = d.Begünstigter,
                    Zahlungsgrund = d.Zahlungsgrund,
                    IBANdesBegünstigten = d.IBANdesBegünstigten,
                    IdentifikationVerwendungszweck = d.IdentifikationVerwendungszweck,
                    Spesenregelung = d.Spesenregelung
                }));
            // Like DTATransactions, this is always a list, and it stays empty when
            // ezagTransactions is null.
            EZAGTransactions = new List<EZAGTransactionResult>();
            // Each EZAG transaction is copied into a new EZAGTransactionResult by explicit
            // property assignment. A field that is not listed here is not carried into the result.
            if (ezagTransactions != null)
                ezagTransactions.ToList().ForEach(e => EZAGTransactions.Add(new EZAGTransactionResult()
                {
                    ZahlungID = e.ZahlungID,
                    TransactionType = e.TransactionType,
                    Fälligkeitsdatum = e.Fälligkeitsdatum,
                    Lastkontonummer = e.Lastkontonummer,
                    Gebührenkontonummer = e.Gebührenkontonummer,
                    Auftragsnummer = e.Auftragsnummer,
                    Transaktionsart = e.Transaktionsart,
                    Transaktionslaufnummer = e.Transaktionslaufnummer,
                    Aufgabewährung = e.Aufgabewährung,
                    Aufgabebetrag = e.Aufgabebetrag,
                    Vergütungswährung = e.Vergütungswährung,
                    Land = e.Land,
                    ClearingNr = e.ClearingNr,
                    KundenNr = e.KundenNr,
                    Referenznummer = e.Referenznummer,
                    Bankkonto = e.Bankkonto,
                    Empfänger = e.Empfänger,
                    Endbegünstigter = e.Endbegünstigter,
                    Mitteilung = e.Mitteilung,
                    Taxcode = e.Taxcode


                }));
            // The generated file and pain.001 contents are stored as given, and either may be
            // null.
            FileContent = fileContent;
            Pain001Content = pain001Content;
            ZahlungsFormat = zahlungsFormat;
            AuftragNummer = auftragNummer;
        }
    }
}

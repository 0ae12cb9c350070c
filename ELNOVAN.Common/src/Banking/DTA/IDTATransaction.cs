/*
 * Describes one DTA payment order with German-named fields for dates, clearing numbers, sender,
 * accounts, currency, amount, beneficiary and purpose, plus a Serialize method that writes it to a
 * TextWriter. The name, address and purpose fields are untyped ArrayLists, so the compiler does
 * not check their element types.
 */
using System;
using System.Collections;
using System.IO;

namespace ELNOVAN.Common.Banking.DTA
{
    /// <summary>
    /// Each member's value is its transaction-type code, so an int cast yields the code directly;
    /// for example, (int)TA827 is 827. Undefiniert is 0, so an unset field reads as Undefiniert.
    /// </summary>
    public enum Transaktionsarten
    {
        Undefiniert = 0,
        TA826 = 826,
        TA827 = 827,
        TA830 = 830,
        TA836 = 836,
        TA890 = 890
    }

    public interface IDTATransaction 
    {
        Guid ZahlungID { get; set; }
        Transaktionsarten TransactionType { get; }
        DateTime? GewünschterVerarbeitungstag { get; set; }
        string BankclearingNrDesBegünstigten { get; set; }
        DateTime? Erstellungsdatum { get; set; }
        string BankclearingNrDesAuftraggebers { get; set; }
        string AbsenderIdentifikation { get; set; }
        int Sequenznummer { get; set; }
        int Transaktionsart { get; set; }
        int Zahlungsart { get; set; }
        string ZuBelastendesKonto { get; set; }
        string VergütungsWährungscode { get; set; }
        decimal VergütungsBetrag { get; set; }
        ArrayList Auftraggeber { get; set; }
        string IdentifikationBankadresse { get; set; }
        ArrayList InstitutDesBegünstigten { get; set; }
        string BegünstigterKonto { get; set; }
        ArrayList Begünstigter { get; set; }
        ArrayList Zahlungsgrund { get; set; }
        string IBANdesBegünstigten { get; set; }
        string IdentifikationVerwendungszweck { get; set; }
        int Spesenregelung { get; set; }
        void Serialize(TextWriter writer);
    }
}

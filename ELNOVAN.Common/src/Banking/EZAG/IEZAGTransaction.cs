/*
 * Describes one EZAG payment order with German-named fields for due date, account numbers, order
 * and run numbers, currencies, amount, routing, recipient and message lines, plus a Serialize
 * method writing to a TextWriter. Aufgabebetrag is an int here, whereas the DTA amount is a
 * decimal.
 */
using System;
using System.Collections;
using System.IO;

namespace ELNOVAN.Common.Banking.EZAG
{
    /// <summary>
    /// Undefiniert is -1 because 0 is the real code TA00. As a result, default(Transaktionsarten)
    /// and an unassigned field read as TA00, not as Undefiniert.
    /// </summary>
    public enum Transaktionsarten
    {
        Undefiniert = -1,
        TA00 = 0,
        TA22 = 22,
        TA27 = 27,
        TA28 = 28,
        TA37 = 37,
        TA97 = 97
    }

    public interface IEZAGTransaction
    {
        Guid ZahlungID { get; set; }
        Transaktionsarten TransactionType { get; }
        DateTime? Fälligkeitsdatum { get; set; }
        int Lastkontonummer { get; set; }
        int Gebührenkontonummer { get; set; }
        int Auftragsnummer { get; set; }
        int Transaktionsart { get; set; }
        int Transaktionslaufnummer { get; set; }
        string Aufgabewährung { get; set; }
        int Aufgabebetrag { get; set; }
        string Vergütungswährung { get; set; }
        string Land { get; set; }
        string ClearingNr { get; set; }
        int KundenNr { get; set; }
        string Referenznummer { get; set; }
        string Bankkonto { get; set; }
        ArrayList Empfänger { get; set; }
        ArrayList Endbegünstigter { get; set; }
        ArrayList Mitteilung { get; set; }
        string Taxcode { get; set; }   
        void Serialize(TextWriter writer);
    }
}

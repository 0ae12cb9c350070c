/*
 * Describes a booking line: id, date, document number, text, counter account, cost unit, tax
 * fields, debit (Soll) and credit (Haben), balances, and transitory amounts for the previous,
 * current and following year. Id, BuchungsVorgang, AccountEntryKind, UnmodifiedBalance,
 * ExportBuchungRunId and IsNew are read-only through this interface. Saldobuchung is a settable
 * bool separate from BuchungsVorgang.
 */
using ELNOVAN.Common.Enums;
using System;

namespace ELNOVAN.Common.Interfaces
{
    public interface IBooking
    {
        Guid Id { get; }
        bool Saldobuchung { get; set; }
        DateTime? Buchungsdatum { get; set; }
        BuchungsVorgang BuchungsVorgang { get; }
        string Belegnummer { get; set; }
        string BelegnummerSortable { get; }
        string Buchungstext { get; set; }
        string Gegenkonto { get; set; }
        string Kostenträger { get; set; }
        int? SteuerArt { get; set; }
        string SteuerCode { get; set; }
        decimal? SteuerSatz { get; set; }
        decimal? SteuerBetrag { get; set; }
        decimal? Soll { get; set; }
        decimal? Haben { get; set; }
        decimal UnmodifiedBalance { get; }
        Guid? ExportBuchungRunId { get; }
        bool IsNew { get; }
        AccountEntryKind AccountEntryKind { get; }
        Guid? KontoauszugID { get; set; }
        decimal? Saldo { get; set; }
        decimal? TagesSaldo { get; set; }
        bool? IsTransistoryBooking { get; set; }
        decimal? TransistoryBookingCurrentYear { get; set; }
        decimal? TransistoryBookingYearBefore { get; set; }
        decimal? TransistoryBookingYearAfter { get; set; }
    }
}

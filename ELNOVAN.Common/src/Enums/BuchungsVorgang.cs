/*
 * Lists booking kinds as distinct powers of two, with Normalbuchung as 0, so kinds combine
 * bitwise; for example, Exportiert | Gesperrt is 12. There is no Flags attribute, so ToString
 * prints such a combination as a number. HasFlag(Normalbuchung) is true for every value.
 */
namespace ELNOVAN.Common.Enums
{
    public enum BuchungsVorgang
    {
        Normalbuchung       = 0,
        Saldobuchung        = 1,
        FinanzGegenbuchung  = 2,
        Exportiert          = 4,
        Gesperrt            = 8,
        TransitoryBooking   = 16,

        PaymentRun          = 32,
        EBDBanking          = 64,
        Import              = 128,
        Storno              = 256,
        Korrektur           = 512,
        SkontoNachträglich  = 1024,
        Hauftrag            = 2048,
        Hfonds              = 4096,
        Haptbuchfonds       = 8192,
        Buchhalterklammer   = 16384,
        LohnbuchhaltungDTAKlammere = 32768,
        Child               = 65536,
        Sendung             = 131072,
        Closed              = 262144,

        // Names used by the controlling and cashbook screens
        Saldovortrag        = Saldobuchung,
        Stornierung         = Storno
    }
}

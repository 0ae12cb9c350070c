namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// The non-zero values are powers of two, so they can be combined as flags, for example
    /// Exportiert | Gesperrt = 12; there is no Flags attribute.
    /// </summary>
    public enum BuchungsVorgang
    {
        Normalbuchung       = 0,
        Saldobuchung        = 1,
        FinanzGegenbuchung  = 2,
        Exportiert          = 4,
        Gesperrt            = 8,
        TransitoryBooking   = 16
    }
}

namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Account entry types
    /// </summary>
    public enum AccountEntryKind
    {
        /// <summary>
        /// None is -1 so that it differs from Unspecified, which is 0.
        /// </summary>
        None = -1,
        Unspecified = 0,                        // Nicht definiert, z.B. Buchung ohne Konto.
        AccountBalance = 1,                     // Saldo-Buchung (Kontozugang)
        EarningsExpenses = 2,                   // Aufwand und Ertagsbuchungen (Personenkonto).
        PrivateExpenses = 3,                    // Privat Bereich.
        FinancialTransactions = 4,              // Finanzbuchung; Zahlungsbuchungen, FinBereich.
        Investigations=5,                       // Abklärungen,

        Einnahme = 6,                            // Einnahme (Bank, Kasse)
        Ausgabe = 7,                             // Ausgabe (Bank, Kasse)
        Einlage = 8,                             // Einlage (Kasse)
        Cash = 9,                                // Buchung auf ein Kassenkonto
        Bank = 10,                               // Buchung auf ein Bankkonto

        // Names used by the cashbook and controlling screens
        Balance = AccountBalance,
        BuchungOhneOCRUndotypInKasseoderBank = Unspecified,
    }
}

namespace ELNOVAN.UI.Common.ViewModels
{
    /// <summary>
    /// What the balance area of a booking view shows: the balance of the account, the total amount
    /// being split, or the balance of the whole year.
    /// </summary>
    public enum SaldoViewType
    {
        Konto,
        InputTotalAmount,
        FullYear,
    }
}

namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Defines the vat methods. Effective values from Kontextbli 013.
    /// </summary>   
    public enum VatMethod
    {
        /// <summary>
        /// Effective is 1 and Saldo is 2.
        /// </summary>
        None = 0,
        Effective,
        Saldo
    }
}

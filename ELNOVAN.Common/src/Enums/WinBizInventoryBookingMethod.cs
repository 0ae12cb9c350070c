namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Methtod of a inventory booking in WinBiz
    /// </summary>
    public enum WinBizInventoryBookingMethod
    {
        /// <summary>
        /// Default method
        /// </summary>
        Default,
        /// <summary>
        /// Saldo always with only Abgrenzung Methode and Soll Always Abgrenzung Methode
        /// </summary>
        AllDemarcationTo2818,
        /// <summary>
        /// Saldo Demarcation and Soll Always with Abgrenzung Methode
        /// </summary>
        SollAlways2818
    }
}

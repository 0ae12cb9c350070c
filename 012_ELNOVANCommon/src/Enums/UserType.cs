namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Defines the user type: jallero or kmu
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// Jallero is the default value.
        /// </summary>
        Jallero,
        Kmu
    }
}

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
        Kmu,

        /// <summary>
        /// No type chosen yet (new user)
        /// </summary>
        None = -1,

        // Name used by the user screens
        Default = Jallero
    }
}

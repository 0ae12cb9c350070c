namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Type of a <see cref="Hausbank"/>
    /// </summary>
    public enum HausbankType
    {
        /// <summary>
        /// Unkonwn type
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Bank type
        /// </summary>
        Bank = 1,
        /// <summary>
        /// Post type
        /// </summary>
        Post = 2
    }
}

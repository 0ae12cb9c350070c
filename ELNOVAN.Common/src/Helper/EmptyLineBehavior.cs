namespace ELNOVAN.Common.Helper
{
    /// <summary>
    /// Behavior if there is a empty line in a csv file
    /// </summary>
    public enum EmptyLineBehavior
    {
        /// <summary>
        /// No columns are shown (with ReadFields)
        /// </summary>
        NoColumns,
        /// <summary>
        /// An empty column is shown (with ReadFields)
        /// </summary>
        EmptyColumn,
        /// <summary>
        /// Ignores an empty line
        /// </summary>
        Ignore,
        /// <summary>
        /// Skips an empty line, the same as Ignore
        /// </summary>
        Skip = Ignore,
        /// <summary>
        /// Treats it as end of file
        /// </summary>
        EndOfFile
    }
}

namespace ELNOVAN.DAL.Banking.EZAG
{
    using System;

    /// <summary>
    /// Exception, die beim Serialisieren von EZAG-Daten verwendet wird.
    /// </summary>
    public class EZAGSerializerException : ApplicationException
    {
        #region CTORS

        /// <summary>
        /// Initialisiert die Exception.
        /// </summary>
        /// <param name="message">Fehlermeldung.</param>
        public EZAGSerializerException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initialisiert die Exception.
        /// </summary>
        /// <param name="message">Fehlermeldung.</param>
        public EZAGSerializerException(string message, Exception e) : base(message, e)
        {
        }

        #endregion
    }
}

using System;

namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Type of the sending a TAN code
    /// </summary>
    public enum TanSendingMethod
    {
        /// <summary>
        /// SMS send method (valid for TanPhone)
        /// </summary>
        Sms,
        /// <summary>
        /// Email send method (valid for TanPhone)
        /// </summary>
        Email
    }
}

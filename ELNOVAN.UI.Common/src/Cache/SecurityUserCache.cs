using System;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.UI.Common.Cache
{
    /// <summary>
    /// The session of the logged-in user: set by the login and by saving the own user, read by every
    /// screen and handed to each service call.
    /// </summary>
    public static class SecurityUserCache
    {
        private static SecurityUser current;

        /// <summary>
        /// Setting it raises CurrentUserChanged once the new user is stored.
        /// </summary>
        public static SecurityUser Current
        {
            get { return current; }
            set
            {
                current = value;
                CurrentUserChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public static event EventHandler CurrentUserChanged;

        /// <summary>
        /// The kind of installation the client runs in; Office unless the start sets another.
        /// </summary>
        public static InstallationType InstallationType { get; set; }
    }
}

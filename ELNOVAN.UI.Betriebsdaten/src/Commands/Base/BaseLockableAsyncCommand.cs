using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Base
{
    /// <summary>
    /// Baseclass for all commands that may be locked out
    /// </summary>
    public abstract class BaseLockableAsyncCommand: BaseAsyncCommand
    {
        /// <summary>
        /// Checks if the farmdata is locked
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            // While the farm data is locked, every command derived from this class is disabled;
            // subclasses combine this with their own checks.
            return !SecurityUserCache.Current.FarmdataLocked;
        }
    }
}

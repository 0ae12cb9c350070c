/*
 * Base view model with activation hooks. Activated does nothing by default, while Deactivated
 * reports success at once through DeactivationCompleted. Derived models can override Deactivated
 * and call RaiseDeactivationCompleted later, passing false when deactivation did not succeed.
 */
using System;
using ELNOVAN.Common;


namespace ELNOVAN.UI.Common.ViewModels
{
    public class BaseViewModel : BindableBase, IBaseViewModel
    {
        public virtual void Activated()
        {

        }

        public virtual void Deactivated()
        {
            RaiseDeactivationCompleted(true);
        }

        public event EventHandler<CompletedEventArgs> DeactivationCompleted;

        protected void RaiseDeactivationCompleted(bool success)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            var handler = DeactivationCompleted;
            if (handler != null)
            {
                handler(this, new CompletedEventArgs(success));
            }
        }
    }

    public class CompletedEventArgs : EventArgs
    {
        public CompletedEventArgs(bool success)
        {
            Success = success;
        }

        public bool Success { get; private set; }
    }
}

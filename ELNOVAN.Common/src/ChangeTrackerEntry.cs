/*
 * Holds one property name together with an earlier value, both set once in the constructor through
 * private setters. Those setters still go through Set, so building an entry raises change events
 * that no subscriber can receive yet.
 */
using System.Linq.Expressions;

namespace ELNOVAN.Common
{
    public class ChangeTrackerEntry : BindableBase
    {
        private string propertyName;
        private object oldValue;

        public ChangeTrackerEntry(string propertyName, object oldValue)
        {
            this.PropertyName = propertyName;
            this.OldValue = oldValue;
        }

        public string PropertyName
        {
            get { return this.propertyName; }
            private set { this.Set(() => this.PropertyName, ref this.propertyName, value); }
        }

        public object OldValue
        {
            get { return this.oldValue; }
            private set { this.Set(() => this.OldValue, ref this.oldValue, value); }
        }
    }
}

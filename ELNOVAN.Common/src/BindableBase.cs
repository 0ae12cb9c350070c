/*
 * Base for bindable objects. Every field write made through Set raises PropertyChanging before the
 * change and PropertyChanged after it. Set first compares the old and new values, then clears
 * StopChangingCurrentProperty and raises PropertyChanging. It writes the field and raises
 * PropertyChanged only if no handler set that flag in the meantime. Validation messages live in
 * two maps keyed by property name, Errors and BusinessErrors. GetErrors, HasErrors and
 * GetAllErrors merge the two maps, and subclasses call OnErrorsChanged after they edit either one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;

namespace ELNOVAN.Common
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class BindableBase : INotifyPropertyChanged, INotifyPropertyChanging, INotifyDataErrorInfo
    {
        /// <summary>
        /// Errors and BusinessErrors both map a property name to its messages, and every reader
        /// below merges them with Errors first.
        /// </summary>
        private Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> _businessErrors = new Dictionary<string, List<string>>();
        private bool autoValidateOnChange = true;

        #region Properties

        [DataMember]
        [NotMapped]
        public Dictionary<string, List<string>> Errors
        {
            get { return _errors; }
            private set { _errors = value; }
        }

        [DataMember]
        [NotMapped]
        public Dictionary<string, List<string>> BusinessErrors
        {
            get { return _businessErrors; }
            private set { _businessErrors = value; }
        }

        [DataMember]
        [NotMapped]
        public bool AutoValidateOnChange
        {
            get { return autoValidateOnChange; }
            set { Set(() => AutoValidateOnChange, ref autoValidateOnChange, value); }
        }

        /// <summary>
        /// Set clears this just before raising PropertyChanging. A PropertyChanging handler can set
        /// it to true to keep the old field value and suppress PropertyChanged. It has no
        /// DataMember, so it is not serialized.
        /// </summary>
        private bool stopChangingCurrentProperty;
        [NotMapped]
        protected bool StopChangingCurrentProperty
        {
            get { return stopChangingCurrentProperty; }
            set { stopChangingCurrentProperty = value; }
        }
        #endregion

        #region Change Notification
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanging(string propertyName)
        {
            var handler = PropertyChanging;
            if (handler != null)
            {
                handler(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns false and raises nothing when EqualityComparer&lt;T&gt;.Default says the values
        /// are equal. Otherwise it returns true even when a handler vetoed the write, so true does
        /// not prove the field changed. Example: with the field at 5 and newValue 5, nothing
        /// happens. With newValue 6 and no veto, the field becomes 6 and both events carry the name
        /// taken from the lambda.
        /// </summary>
        protected virtual bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            StopChangingCurrentProperty = false;
            OnPropertyChanging(GetPropertyName(propertyExpression));

            if (!this.StopChangingCurrentProperty)
            {
                field = newValue;
                OnPropertyChanged(GetPropertyName(propertyExpression));
            }

            return true;
        }

        /// <summary>
        /// Same flow as the expression overload, but CallerMemberName supplies the name. Called
        /// from a property setter, it reports that property without a lambda.
        /// </summary>
        protected bool Set<T>(ref T field, T newValue = default(T), bool broadcast = false, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue)) return false;

            StopChangingCurrentProperty = false;
            OnPropertyChanging(propertyName);

            if (!this.StopChangingCurrentProperty)
            {
                field = newValue;
                OnPropertyChanged(propertyName);
            }
            return true;
        }

        /// <summary>
        /// Same as above, with the property name given.
        /// </summary>
        protected bool Set<T>(ref T field, T newValue, string propertyName)
        {
            return Set(ref field, newValue, false, propertyName);
        }

        /// <summary>
        /// Accepts only a lambda whose body is a property access, such as () =&gt; Soll. A field
        /// access or a method call throws ArgumentException.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException("Invalid argument", "propertyExpression");
            }

            var property = memberExpression.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException("Argument is not a property", "propertyExpression");
            }

            return property.Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        #endregion

        #region Validation

        /// <summary>
        /// Copies every message from Errors and then from BusinessErrors into a new list and leaves
        /// both maps unchanged.
        /// </summary>
        public List<string> GetAllErrors()
        {
            var errors = new List<string>();

            foreach (var keyError in Errors)
            {
                keyError.Value.ForEach(e =>
                { errors.Add(e); });
            }
            foreach (var keyError in BusinessErrors)
            {
                keyError.Value.ForEach(e =>
                { errors.Add(e); });
            }
            return errors;
        }

        /// <summary>
        /// Each message ends with a line break, so an object with no errors yields an empty string.
        /// </summary>
        public string GetAllErrorsAsString()
        {
            var errorBuilder = new StringBuilder();
            GetAllErrors().ForEach(e => errorBuilder.AppendLine(e));
            return errorBuilder.ToString();
        }

        #region INotifyDataErrorInfo Members

        /// <summary>
        /// A null or empty name returns an empty list, not object-level errors. The lists created
        /// before each TryGetValue are replaced by its out value, and messages from Errors come
        /// before those from BusinessErrors.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            var errors = new List<string>();
            if (!String.IsNullOrEmpty(propertyName))
            {
                List<string> propErrors = new List<string>();
                if (Errors.TryGetValue(propertyName, out propErrors))
                {
                    errors.AddRange(propErrors);
                }
                List<string> prop2Errors = new List<string>();
                if (BusinessErrors.TryGetValue(propertyName, out prop2Errors))
                {
                    errors.AddRange(prop2Errors);
                }
            }
            return errors;
        }

        /// <summary>
        /// A key that is left with a null or empty list does not count, so emptying a list clears
        /// the error just as removing the key does.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return Errors.Any(kv => kv.Value != null && kv.Value.Count > 0) ||
                    BusinessErrors.Any(kv => kv.Value != null && kv.Value.Count > 0);
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public void OnErrorsChanged(string propertyName)
        {
            var handler = ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        #endregion
        #endregion
    }
}

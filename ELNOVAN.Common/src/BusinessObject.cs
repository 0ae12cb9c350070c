/*
 * Adds change tracking with undo, plus data-annotation validation, to the bindable base that
 * entities derive from. The constructor and the deserialization callback both run InitData, which
 * creates the change stack and hooks the object's own PropertyChanging and PropertyChanged events.
 * Before a trackable property changes, its current value is pushed onto the stack; after it
 * changes, the object may re-validate itself and drop that property's business errors.
 * UndoAllChanges replays the stack with recording switched off, and ResetChanges empties it; both
 * re-raise HasChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using ELNOVAN.Common.Localization;
using System.ComponentModel.DataAnnotations.Schema;

namespace ELNOVAN.Common
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class BusinessObject : BindableBase
    {
        /// <summary>
        /// Newest entry on top; each tracked change pushes one entry, so a property set three times
        /// has three entries.
        /// </summary>
        private Stack<ChangeTrackerEntry> changedProperties;
        /// <summary>
        /// True only while UndoAllChanges runs, so restored values are not recorded again.
        /// </summary>
        private bool undoChanges = false;
        private object _lock = new object();

        #region Constructor

        public BusinessObject()
        {
            InitData();
        }

        #endregion

        #region ChangeTracker

        private Stack<ChangeTrackerEntry> ChangedProperties
        {
            get { return changedProperties; }
        }

        /// <summary>
        /// Returns a copy in newest-first order; later changes do not appear in a list already
        /// handed out.
        /// </summary>
        public IReadOnlyCollection<ChangeTrackerEntry> ChangeTracker
        {
            get { return changedProperties.ToList(); }
        }

        [NotMapped]
        public bool HasChanges
        {
            get
            {
                return changedProperties.Count > 0;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Checks the attributes of every property (the final true) and rebuilds Errors from
        /// scratch. ErrorsChanged fires once per member of each result, so a member failing two
        /// rules is announced twice; results naming no member add nothing. The returned dictionary
        /// is Errors itself.
        /// </summary>
        public virtual Dictionary<string, List<string>> Validate()
        {
            // Create the validation context for Validator class.
            ValidationContext validationContext = new ValidationContext(this);
            List<ValidationResult> validationResults = new List<ValidationResult>();

            // Call the TryValidateObject extension method.
            Validator.TryValidateObject(this, validationContext, validationResults, true);

            // Copied before Clear so that members whose errors vanish can still be announced in
            // the last loop.
            List<string> previousErrorKeys = Errors.Keys.ToList();
            Errors.Clear();
            foreach (ValidationResult item in validationResults)
            {
                foreach (string memberName in item.MemberNames)
                {
                    if (!Errors.ContainsKey(memberName))
                    {
                        Errors.Add(memberName, new List<string>());
                    }

                    Errors[memberName].Add(item.ErrorMessage);

                    OnErrorsChanged(memberName);
                }
            }

            foreach (string previousKey in previousErrorKeys)
            {
                if (!Errors.ContainsKey(previousKey))
                {
                    OnErrorsChanged(previousKey);
                }
            }

            return Errors;
        }

        /// <summary>
        /// Validates nothing: it only raises ErrorsChanged for every key already in BusinessErrors.
        /// </summary>
        public virtual void ValidateBusinessErrors()
        {
            foreach (KeyValuePair<string, List<string>> errorItem in BusinessErrors)
            {
                OnErrorsChanged(errorItem.Key);
            }
        }
        #endregion

        #region DoUndo, Reset, HasChanges

        /// <summary>
        /// Undo changes in the properties in reverse order.
        /// </summary>
        public void UndoAllChanges()
        {
            // With the flag set, OnPropertyChanging pushes nothing, so the stack is not modified
            // while the loop below enumerates it.
            undoChanges = true;

            // A Stack enumerates newest first: a property changed from A to B to C is set to B,
            // then A, ending at its earliest recorded value. The entries remain afterwards; only
            // ResetChanges removes them.
            foreach (ChangeTrackerEntry ctEntry in ChangedProperties)
            {
                SetValue(ctEntry.PropertyName, ctEntry.OldValue);
            }

            undoChanges = false;

            //Trigger HasChanges
            OnPropertyChanged(GetPropertyName(() => HasChanges));
        }

        /// <summary>
        /// Clear all tracked changes.
        /// </summary>
        public void ResetChanges()
        {
            // Clear all properties that have changed.
            ChangedProperties.Clear();

            //Trigger HasChanges
            OnPropertyChanged(GetPropertyName(() => HasChanges));
        }

        /// <summary>
        /// Turns () =&gt; HasChanges into "HasChanges". A body that is not a member access, or a
        /// member that is a field, throws ArgumentException.
        /// </summary>
        protected static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            MemberExpression body = propertyExpression.Body as MemberExpression;

            if (body == null)
            {
                throw new ArgumentException("Invalid argument", "propertyExpression");
            }

            PropertyInfo property = body.Member as PropertyInfo;

            if (property == null)
            {
                throw new ArgumentException("Argument is not a property", "propertyExpression");
            }

            return property.Name;
        }
        #endregion

        /// <summary>
        /// NotMapped properties are kept out of the undo history; a name with no public property on
        /// the runtime type throws.
        /// </summary>
        protected virtual bool IsTrackableProperty(string propertyName)
        {
            return GetType().GetProperty(propertyName).GetCustomAttribute<NotMappedAttribute>() == null;
        }

        private void RemoveBusinessErrorsForField(string fieldName)
        {
            if (BusinessErrors.ContainsKey(fieldName))
            {
                BusinessErrors.Remove(fieldName);
            }
        }

        #region Events: OnPropertyChanging, OnPropertyChanged

        /// <summary>
        /// The recorded value is what the property holds when PropertyChanging is raised;
        /// UndoAllChanges later writes it back.
        /// </summary>
        private void OnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            // Add an entry into the ChangeTracker.
            if (!undoChanges && IsTrackableProperty(e.PropertyName))
            {
                ChangedProperties.Push(new ChangeTrackerEntry(e.PropertyName, GetValue(e.PropertyName)));

                // Also update boolean indicating this item has changes.
                OnPropertyChanged(GetPropertyName(() => HasChanges));
            }
        }

        /// <summary>
        /// Re-validates the whole object, not just the changed member, and drops that member's
        /// business errors, so a subclass handler running after this one can add fresh ones.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Validate the object after a member has changed, if enabled.
            if (AutoValidateOnChange)
            {
                Validate();

                RemoveBusinessErrorsForField(e.PropertyName);
            }
        }
        #endregion

        #region OnDeserialized, InitData

        /// <summary>
        /// Deserialization skips the constructor, so this rebuilds the stack as empty and
        /// reattaches both handlers.
        /// </summary>
        [OnDeserialized]
        private void SetValuesOnDeserialized(StreamingContext context)
        {
            InitData();
        }

        private void InitData()
        {
            changedProperties = new Stack<ChangeTrackerEntry>();
            this.PropertyChanged += OnPropertyChanged;
            this.PropertyChanging += OnPropertyChanging;
        }
        #endregion

        #region Helper methods (Get/Set property value)

        private object GetValue(string propertyName)
        {
            return GetType().GetProperty(propertyName).GetValue(this, null);
        }

        private void SetValue(string propertyName, object value)
        {
            GetType().GetProperty(propertyName).SetValue(this, value);
        }

        #endregion
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Provides base <see cref="INotifyDataErrorInfo"/> functionality.
    /// </summary>
    public class NotifyDataErrorInfo : NotifyPropertyChanged, INotifyDataErrorInfo
    {
        #region Fields

        private WeakEvent<DataErrorsChangedEventArgs> m_errorsChanged = new WeakEvent<DataErrorsChangedEventArgs>();

        private Dictionary<string, object> m_propertyErrors = new Dictionary<string, object>();

        #endregion

        #region INotifyDataErrorInfo Members

        /// <summary>
        /// Occurs when the validation errors have changed for a property.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add { m_errorsChanged.Add(value); }
            remove { m_errorsChanged.Remove(value); }
        }

        /// <summary>
        /// Gets the errors for a property.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            // The empty name stands for errors on the whole object.
            if (propertyName.IsNull())
                propertyName = string.Empty; // the general group

            bool exists = false;
            object errors = string.Empty;
            lock (m_propertyErrors)
            {
                exists = m_propertyErrors.TryGetValue(propertyName, out errors);
            }
            // Returns at most one item: the error object stored for the property. It may be null,
            // because SetError can store null.
            if (exists)
                yield return errors;
        }

        /// <summary>
        /// Gets a value indicating whether the object has validation errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                lock (m_propertyErrors)
                {
                    return m_propertyErrors.Count > 0;
                }
            }
        }

        /// <summary>
        /// Determines whether the given property has errors.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>True if the property has errors; otherwise false.</returns>
        public bool PropertyHasErrors(string propertyName)
        {
            if (propertyName.IsNull())
                propertyName = string.Empty; // the general group

            lock (m_propertyErrors)
            {
                return m_propertyErrors.ContainsKey(propertyName);
            }
        }

        /// <summary>
        /// Sets all the validation errors for a specified property or for the entire object.
        /// Note: this replaces any existing errors already set.
        /// </summary>
        public void SetError(string property, object error)
        {
            if (property.IsNull())
                property = string.Empty; // the general group

            // An empty string counts as no error. It is normalized to null.
            if ((error as string) == string.Empty)
                error = null;

            if (error.IsNull())
                Logger.Instance.Warn("setting error to 'no error' - will show an error with no help");

            bool hasErrors, newHasErrors;
            lock (m_propertyErrors)
            {
                // HasErrors takes the same lock again. That is allowed because Monitor locks can
                // be re-entered on the same thread.
                hasErrors = HasErrors;
                // A null error is still stored as an entry. The property then counts as having
                // errors, and HasErrors becomes true.
                m_propertyErrors[property] = error;
                newHasErrors = HasErrors;
            }

            // keep the change logic in one place, try to avoid duplication
            if (newHasErrors != hasErrors)
                RaisePropertyChanged(nameof(HasErrors));

            // ErrorsChanged is raised even when nothing changed, unlike UpdateError.
            OnErrorsChanged(this, new DataErrorsChangedEventArgs(property));
        }

        /// <summary>
        /// Updates all the validation errors for a specified property or for the entire object.
        /// Note: this replaces any existing error already set.
        /// </summary>
        public void UpdateError(string property, object error)
        {
            if (property.IsNull())
                property = string.Empty; // the general group

            if ((error as string) == string.Empty)
                error = null;

            bool hasErrors, newHasErrors;
            lock (m_propertyErrors)
            {
                hasErrors = HasErrors;

                // In this method, null removes the entry. Events are skipped when nothing actually
                // changed.
                if (error.IsNull())
                {
                    if (m_propertyErrors.Remove(property) == false)
                        return; // no change
                }
                else
                {
                    object oldError;
                    m_propertyErrors.TryGetValue(property, out oldError);
                    if (object.Equals(oldError, error))
                        return; // no change

                    m_propertyErrors[property] = error;
                }
                newHasErrors = HasErrors;
            }

            // keep the change logic in one place, try to avoid duplication
            if (newHasErrors != hasErrors)
                RaisePropertyChanged(nameof(HasErrors));

            OnErrorsChanged(this, new DataErrorsChangedEventArgs(property));
        }

        /// <summary>
        /// Clears all the validation errors for a specified property or for the entire object.
        /// </summary>
        public void ClearErrors(string property)
        {
            if (property.IsNull())
                property = string.Empty; // the general group

            bool hasErrors, newHasErrors;
            lock (m_propertyErrors)
            {
                hasErrors = HasErrors;
                m_propertyErrors.Remove(property);
                newHasErrors = HasErrors;
            }

            // keep the change logic in one place, try to avoid duplication
            if (newHasErrors != hasErrors)
                RaisePropertyChanged(nameof(HasErrors));

            // Raised even when the property had no entry.
            OnErrorsChanged(this, new DataErrorsChangedEventArgs(property));
        }

        /// <summary>
        /// Clears all the errors on every property and the entire object.
        /// </summary>
        public void ClearAllErrors()
        {
            bool hasErrors, newHasErrors;
            string[] clearedProperties;
            lock (m_propertyErrors)
            {
                hasErrors = HasErrors;
                // simple way to get an array of the cleared properties
                clearedProperties = new string[m_propertyErrors.Keys.Count];
                m_propertyErrors.Keys.CopyTo(clearedProperties, 0);

                m_propertyErrors.Clear();
                newHasErrors = HasErrors;
            }

            // keep the change logic in one place, try to avoid duplication
            if (newHasErrors != hasErrors)
                RaisePropertyChanged(nameof(HasErrors));

            // from ErrorsChanged docs: "The ErrorsChanged event is used by validation to notify the validation
            // system that a group of property validations has completed, with or without errors."
            // Since we only changed some subset of properties (not all), we raise the event for every changed property
            foreach (string property in clearedProperties)
            {
                OnErrorsChanged(this, new DataErrorsChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Raises the <see cref="ErrorsChanged"/> event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">A <see cref="DataErrorsChangedEventArgs"/> containing the data for this event.</param>
        protected virtual void OnErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // Handlers are held weakly by WeakEvent, so a subscriber that is not otherwise
            // referenced can be collected.
            m_errorsChanged.Invoke(sender, e);
        }

        #endregion
    }
}

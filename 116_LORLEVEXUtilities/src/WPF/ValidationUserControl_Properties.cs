using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using LORLEVEX.Utilities.Properties;

namespace LORLEVEX.Utilities.WPF
{
    public partial class ValidationUserControl
    {
        #region Constructor

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public ValidationUserControl()
        {
            // The helper must exist before any property is created, because properties and events
            // go through it.
            m_validationHelper = new ValidationHelper(this);
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers are stored on the helper. It raises them with this control as sender.
            add { m_validationHelper.PropertyChanged += value; }
            remove { m_validationHelper.PropertyChanged -= value; }
        }

        #endregion

        #region INotifyDataErrorInfo Members

        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire object.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add { m_validationHelper.ErrorsChanged += value; }
            remove { m_validationHelper.ErrorsChanged -= value; }
        }

        /// <summary>
        /// Gets the errors for a property.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null name is treated as the general group, with the key string.Empty.
            return m_validationHelper.GetErrors(propertyName);
        }

        /// <summary>
        /// Gets a value indicating whether the control has validation errors.
        /// </summary>
        public bool HasErrors
        {
            get { return m_validationHelper.HasErrors; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event directly.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string property = "")
        {
            OnPropertyChanged(new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="PropertyChangedEventArgs"/> containing the data for this event.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Sends the change through the helper so handlers see this control as the sender.
            m_validationHelper.OnPropertyChanged(e);
        }

        /// <summary>
        /// Creates a new validated property and registers it with this control.
        /// </summary>
        /// <typeparam name="T">The value type.</typeparam>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="pushToViewModel">Pushes a valid value to the view model.</param>
        /// <param name="rules">The validation rules.</param>
        /// <param name="initialValue">The initial value.</param>
        /// <param name="isValueNullable">Whether null is an accepted value.</param>
        /// <returns>The new property.</returns>
        public IValidationProperty<T> CreateNewProperty<T>(string propertyName, Action<T> pushToViewModel,
            IEnumerable<IValidationRule> rules, T initialValue = default(T), bool isValueNullable = false)
        {
            Guard.ArgumentNotNull(propertyName, nameof(propertyName));
            Guard.ArgumentNotNull(pushToViewModel, nameof(pushToViewModel));
            Guard.ArgumentNotNull(rules, nameof(rules));

            // The rules are read when the property is created. Rules added later must go through
            // AddValidation.
            var property = new ValidationProperty<T>(this, propertyName, pushToViewModel, rules, initialValue, isValueNullable);
            m_validationHelper.AddProperty(property);
            return property;
        }

        /// <summary>
        /// Gets all validated properties of this control.
        /// </summary>
        public IEnumerable<IValidationProperty> ValidationProperties
        {
            // Enumerates the registry live, so properties created later also show up.
            get { return m_validationHelper; }
        }

        #endregion
    }
}

/*
 * An abstract UserControl that implements INotifyDataErrorInfo and INotifyPropertyChanged by
 * forwarding every member to one private helper derived from ValidateNotifyDataError. Each
 * validated property is a ValidationProperty<T> registered with the helper by name. It holds a
 * value and two sorted lists of validation delegates, one for change and one for apply. The
 * helper's validation overrides look up the property by name and run its delegates. It also
 * re-raises property and error events with the control as sender. Setting a property's Value
 * raises PropertyChanged and then pushes the value to the view model only when no error is
 * recorded for that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using LORLEVEX.Utilities.Properties;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Represents a resource-efficienct user control with integrated validation.
    /// </summary>
    public abstract partial class ValidationUserControl : UserControl, INotifyDataErrorInfo, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and reached by every property through m_Parent, so all error,
        /// focus and notification state for the control lives here.
        /// </summary>
        private readonly ValidationHelper m_validationHelper;

        #endregion

        #region Helper Types

        private class ValidationHelper : ValidateNotifyDataError, IEnumerable<IValidationProperty>
        {
            private readonly ValidationUserControl m_userControl;

            /// <summary>
            /// Keyed by PropertyName; registering a second property with the same name replaces the
            /// first.
            /// </summary>
            private readonly Dictionary<string, ValidationProperty> m_properties = 
                new Dictionary<string, ValidationProperty>();

            public ValidationHelper(ValidationUserControl userControl)
            {
                Guard.ArgumentNotNull(userControl, nameof(userControl));

                m_userControl = userControl;
            }

            /// <summary>
            /// The Dictionary indexer throws KeyNotFoundException for a name that was never
            /// registered through AddProperty.
            /// </summary>
            protected override bool IsValidOnChanged(string property, out object error)
            {
                return m_properties[property].IsValidOnChanged(out error);
            }

            protected override bool IsValidOnApply(string property, out object error)
            {
                return m_properties[property].IsValidOnApply(out error);
            }

            /// <summary>
            /// The sender is replaced by the user control so that subscribers, who attach through
            /// the control's events, see the control rather than the helper.
            /// </summary>
            protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                base.OnPropertyChanged(m_userControl, e);
            }

            protected override void OnErrorsChanged(object sender, DataErrorsChangedEventArgs e)
            {
                base.OnErrorsChanged(m_userControl, e);
            }

            /// <summary>
            /// This public entry point lets the control's protected OnPropertyChanged reach the
            /// helper's raise path with the control as sender.
            /// </summary>
            public void OnPropertyChanged(PropertyChangedEventArgs e)
            {
                base.OnPropertyChanged(m_userControl, e);
            }

            public void AddProperty(ValidationProperty property)
            {
                Guard.ArgumentNotNull(property, nameof(property));

                m_properties[property.PropertyName] = property;
            }

            /// <summary>
            /// The boxed struct enumerator implements IEnumerator&lt;ValidationProperty&gt;, and
            /// IEnumerator&lt;T&gt; is covariant, so this cast succeeds.
            /// </summary>
            public IEnumerator<IValidationProperty> GetEnumerator() =>
                (IEnumerator<IValidationProperty>)m_properties.Values.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        private abstract class ValidationProperty : IValidationProperty
        {
            protected readonly ValidationUserControl m_Parent;
            private readonly string m_propertyName;
            private bool m_isFocused;

            public ValidationProperty(ValidationUserControl parent, string propertyName)
            {
                m_Parent = parent;
                m_propertyName = propertyName;
            }

            public abstract bool IsValidOnChanged(out object error);

            public abstract bool IsValidOnApply(out object error);

            public string PropertyName
            {
                get { return m_propertyName; }
            }

            /// <summary>
            /// The setter notifies the helper on every assignment, even when the value is
            /// unchanged.
            /// </summary>
            public bool IsFocused
            {
                get { return m_isFocused; }
                set
                {
                    m_isFocused = value;
                    m_Parent.m_validationHelper.PropertyFocusChanged(PropertyName, value);
                }
            }

            /// <summary>
            /// With Current, a focused property runs only on-change validation, for example while
            /// the user is typing, and an unfocused one runs Full. Enum values not listed here do
            /// nothing.
            /// </summary>
            public void PerformValidation(ValidationOptionsExtended options)
            {
                switch (options)
                {
                    case ValidationOptionsExtended.Current:
                        if (m_isFocused)
                            m_Parent.m_validationHelper.PerformValidation(PropertyName, ValidationOptions.OnChange);
                        else
                            m_Parent.m_validationHelper.PerformValidation(PropertyName, ValidationOptions.Full);
                        break;
                    case ValidationOptionsExtended.OnChange:
                        m_Parent.m_validationHelper.PerformValidation(PropertyName, ValidationOptions.OnChange);
                        break;
                    case ValidationOptionsExtended.OnApply:
                        m_Parent.m_validationHelper.PerformValidation(PropertyName, ValidationOptions.OnApply);
                        break;
                    case ValidationOptionsExtended.Full:
                        m_Parent.m_validationHelper.PerformValidation(PropertyName, ValidationOptions.Full);
                        break;
                }
            }

            public bool HasErrors
            {
                get { return m_Parent.m_validationHelper.PropertyHasErrors(PropertyName); }
            }

            /// <summary>
            /// Null is rejected here; ClearErrors is the way to remove this property's error.
            /// </summary>
            public void SetError(object error)
            {
                Guard.ArgumentNotNull(error, nameof(error));

                m_Parent.m_validationHelper.SetError(PropertyName, error);
            }

            public void ClearErrors()
            {
                m_Parent.m_validationHelper.ClearErrors(PropertyName);
            }
        }

        private class ValidationProperty<T> : ValidationProperty, IValidationProperty<T>
        {
            private readonly Action<T> m_pushToViewModel;
            private T m_value;
            private bool m_isValueNullable;

            /// <summary>
            /// The comparer puts ViewLayer first, so Values enumerates view-layer delegates before
            /// the others. Because the comparer returns 0 only for equal sources, each list holds
            /// at most one delegate per source. A second Add with the same source throws
            /// ArgumentException.
            /// </summary>
            private readonly SortedList<ValidationSource, Validate<T>> m_isValidOnChange =
                new SortedList<ValidationSource, Validate<T>>(ValidationSourceComparer.Instance);

            private readonly SortedList<ValidationSource, Validate<T>> m_isValidOnApply =
                new SortedList<ValidationSource, Validate<T>>(ValidationSourceComparer.Instance);

            public ValidationProperty(ValidationUserControl parent, string propertyName, Action<T> pushToViewModel,
                IEnumerable<IValidationRule> rules, T initialValue = default(T), bool isValueNullable = false)
                : base(parent, propertyName)
            {
                Guard.ArgumentNotNull(parent, nameof(parent));
                Guard.ArgumentNotNull(propertyName, nameof(propertyName));
                Guard.ArgumentNotNull(pushToViewModel, nameof(pushToViewModel));
                Guard.ArgumentNotNull(rules, nameof(rules));

                m_pushToViewModel = pushToViewModel;
                m_isValueNullable = isValueNullable;
                m_value = initialValue;

                // Rules that repeat a source for the same kind of validation throw during
                // construction for the same reason.
                foreach (var rule in GetRulesExtensions.GetIsValidOnRules<T>(rules, propertyName, IsValidOn.Change))
                    m_isValidOnChange.Add(rule.Source, rule.GetValidationDelegate);

                foreach (var rule in GetRulesExtensions.GetIsValidOnRules<T>(rules, propertyName, IsValidOn.Apply))
                    m_isValidOnApply.Add(rule.Source, rule.GetValidationDelegate);
            }

            public T Value
            {
                get { return m_value; }
                set
                {
                    // A null is silently ignored unless the property was created as nullable. For
                    // a non-nullable value type T this test is always false.
                    if (value == null && !m_isValueNullable)
                        return;

                    // An equal value returns early, so no PropertyChanged is raised and nothing is
                    // pushed.
                    if (object.Equals(value, m_value))
                        return;

                    m_value = value;
                    m_Parent.m_validationHelper.RaisePropertyChanged(PropertyName);

                    // This setter runs no validation itself; it consults whatever errors are
                    // recorded for the name at this moment.
                    if (!m_Parent.m_validationHelper.PropertyHasErrors(PropertyName))
                        m_pushToViewModel(value);
                }
            }

            /// <summary>
            /// The source defaults to DataLayer, so a second unnamed delegate of the same type
            /// collides with it and throws.
            /// </summary>
            public void AddValidation(Validate<T> isValid, IsValidOn type, ValidationSource source = ValidationSource.DataLayer)
            {
                Guard.ArgumentNotNull(isValid, nameof(isValid));

                switch (type)
                {
                    case IsValidOn.Change:
                        m_isValidOnChange.Add(source, isValid);
                        break;
                    case IsValidOn.Apply:
                        m_isValidOnApply.Add(source, isValid);
                        break;
                    default:
                        // Only Change and Apply are accepted; any other IsValidOn value throws.
                        throw new InvalidEnumArgumentException();
                }
            }

            /// <summary>
            /// Both checks validate the stored m_value, so a value rejected by the Value setter's
            /// null or equality tests is never the one validated.
            /// </summary>
            public override bool IsValidOnChanged(out object error)
            {
                return ValidationExtensions.PerformValidation<T>(m_isValidOnChange.Values, m_value, out error);
            }

            public override bool IsValidOnApply(out object error)
            {
                return ValidationExtensions.PerformValidation<T>(m_isValidOnApply.Values, m_value, out error);
            }
        }

        #endregion
    }
}

using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// This class provides a standard base for implementation of composite GUI
    /// components, where event-driven communication between parent and child
    /// GUI components is handled in a consistent manner. This is called the
    /// Composite Presenter pattern.
    /// </summary>
    public abstract class PresenterBase
    {
        /// <summary>
        /// The lists are created here and their setters are private, so derived presenters always
        /// fill these instances rather than replacing them.
        /// </summary>
        protected PresenterBase()
        {
            SupportedProperties = new List<PropDescriptor>();
            SupportedActions = new List<ActionDescriptor>();
            Consumers = new List<object>();
        }

        /// <summary>
        /// A list of properties that this Presenter supports.
        /// </summary>
        public IList<PropDescriptor> SupportedProperties { get; private set; }

        /// <summary>
        /// A list of actions that this Presenter supports.
        /// </summary>
        public IList<ActionDescriptor> SupportedActions { get; private set; }

        /// <summary>
        /// The title (or descriptive text) for this Presenter. This text may be
        /// used by a view for its display (e.g. in a title bar).
        /// </summary>
        public virtual string PresenterTitle
        {
            get
            {
                // Must be overridden in derived classes to make sense.
                return null;
            }
        }

        /// <summary>
        /// An event that signals that a property value has changed to (possibly)
        /// a new value.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged;
        /// <summary>
        /// The handler list is read once into the test and again for the call, so a subscriber
        /// leaving on another thread between the two can cause a null call.
        /// </summary>
        protected virtual void OnValueChanged(ValueChangedEventArgs e)
        {
            // Raise the actual event if anyone is subscribed.
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        /// <summary>
        /// An event that signals that property values are about to be changed
        /// programmatically.
        /// </summary>
        public event EventHandler DataRefreshing;
        protected virtual void OnDataRefreshing(EventArgs e)
        {
            if (DataRefreshing != null)
            {
                DataRefreshing(this, e);
            }
        }

        /// <summary>
        /// An event that signals that property values have been updated
        /// programmatically.
        /// </summary>
        public event EventHandler DataRefreshed;

        /// <summary>
        /// If it is acceptable to update the GUI, returns true. This is used to 
        /// know when it is NOT time to refresh the screen, i.e., when the GUI has
        /// been hidden so that it is occluded, but remains open. During that time we
        /// do not want to go out to the network and refresh the properties displayed
        /// in the frozen GUI because it may cause the GUI window to flicker. Derived
        /// type of PresenterBase must implement this.
        /// </summary>
        protected virtual bool OkToUpdateGui()
        {
            // With the base answer false, DataRefreshed is never raised unless a derived presenter
            // overrides this.
            return false;
        }

        /// <summary>
        /// The event is raised only when someone is subscribed and the presenter says the GUI may
        /// be updated; otherwise the refresh notice is dropped, not deferred.
        /// </summary>
        protected virtual void OnDataRefreshed(EventArgs e)
        {
            if (DataRefreshed != null)
            {
                if (OkToUpdateGui())
                    DataRefreshed(this, e);

            }
        }

        /// <summary>
        /// Tries to find and return a PropDescriptor whose ID value matches the
        /// passed in propertyID argument.
        /// </summary>
        /// <param name="propertyID">The ID to match.</param>
        /// <returns>Reference to PropDescriptor if found; null otherwise.</returns>
        public PropDescriptor GetProperty(object propertyID)
        {
            PropDescriptor propDesc = null;
            if (propertyID != null)
            {
                propDesc = SupportedProperties.FirstOrDefault(pd => propertyID.Equals(pd.ID));
            }
            return propDesc;
        }

        /// <summary>
        /// Gets the value of the property described by the PropDescriptor as an IdentifiedValue
        /// object. If the value is not in the ValueRange, we wrap and return the actual 
        /// runtime value this property. If there is no value, returns null.
        /// </summary>
        /// <param name="propDesc">A PropDescriptor whose value we need.</param>
        /// <returns>A new IdentifiedValue object, or null if there were no value.</returns>
        public IdentifiedValue GetValue(PropDescriptor propDesc)
        {
            // A null raw value still produces a wrapped value when the property type is Nullable,
            // so a cleared nullable shows as a value rather than as "no value". For any other type
            // null means no value and null is returned.
            IdentifiedValue identifiedValue = null;

            object rawValue = GetRawValue(propDesc);
            
            if (rawValue != null || Types.IsNullable(propDesc.RawValueType))
            {
                identifiedValue = propDesc.GetWrappedValue(rawValue, PropDescriptor.GetWrappedValueOption.WrappedValue);
            }
            return identifiedValue;
        }

        /// <summary>
        /// This method must be overridden in a derived type to obtain the actual
        /// value from whatever backing store is appropriate.
        /// </summary>
        /// <returns>The actual value.</returns>
        protected virtual object GetRawValue(PropDescriptor propDesc)
        {
            return null;
        }

        /// <summary>
        /// Indexed version of the GetValue method.
        /// </summary>
        /// <param name="propDesc">The indexed PropDescriptor.</param>
        /// <param name="index">The index into the property.</param>
        /// <returns>An IdentifiedValue for that property/index combination</returns>
        public virtual IdentifiedValue GetValue(IndexedPropDescriptor propDesc, int index)
        {
            // The index is validated before the backing store is asked, so a bad index fails here
            // rather than in GetRawValue.
            propDesc.ValidateIndex(index);
            IdentifiedValue identifiedValue = null;

            object rawValue = GetRawValue(propDesc, index);
            if (rawValue != null)
            {
                // For a discrete range the matching range entry is reused so its display text is
                // kept; otherwise, or if there is no match, the raw value is wrapped fresh.
                if (propDesc.ValueRangeType == RangeType.Discrete)
                {
                    identifiedValue = propDesc.GetValueRange(index).FirstOrDefault(iv => iv.Value.Equals(rawValue));
                }

                if (identifiedValue == null)
                {
                    identifiedValue = new IdentifiedValue(propDesc, index, rawValue);
                }
            }
            return identifiedValue;
        }

        protected virtual object GetRawValue(IndexedPropDescriptor propDesc, int index)
        {
            return null;
        }

        /// <summary>
        /// This method gets the value from whatever is the underlying source
        /// of the raw value, e.g., our SerialNumberParameter objects. The value
        /// returned from this may be null.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="propDesc">The property PropDescriptor.</param>
        /// <param name="defaultValue">The value to be returned if null was obtained.</param>
        /// <returns>The actual casted value.</returns>
        public T GetValue<T>(PropDescriptor propDesc, T defaultValue)
        {
            // The default is type-checked first so a mismatched T fails even when the store has a
            // value; the later cast can still throw if the stored value is not a T.
            propDesc.CheckType(defaultValue);
            T value = defaultValue;

            IdentifiedValue idValue = GetValue(propDesc);

            if (idValue != null)
            {
                value = (T)idValue.Value;
            }

            return value;
        }

        /// <summary>
        /// This method gets the value from whatever is the underlying source
        /// of the raw value, e.g., our SerialNumberParameter objects. The value
        /// returned from this may be null.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="propDesc">The indexed property PropDescriptor.</param>
        /// <param name="index">The specific value of index desired.</param>
        /// <param name="defaultValue">The value to be returned if null was obtained.</param>
        /// <returns>The actual casted value.</returns>
        public T GetValue<T>(IndexedPropDescriptor propDesc, int index, T defaultValue)
        {
            propDesc.CheckType(defaultValue);
            T value = defaultValue;

            IdentifiedValue idValue = GetValue(propDesc, index);

            if (idValue != null)
            {
                value = (T)idValue.Value;
            }

            return value;
        }

        /// <summary>
        /// Indexed properties contribute one entry per index from 0 through MaxIndex inclusive, so
        /// a MaxIndex of 3 adds four entries. Entries may be null where a property has no value.
        /// </summary>
        public IList<IdentifiedValue> GetAllValues()
        {
            List<IdentifiedValue> idValues = new List<IdentifiedValue>();

            foreach(PropDescriptor propDesc in SupportedProperties)
            {
                IndexedPropDescriptor indexedPropDesc = propDesc as IndexedPropDescriptor;
                
                if (indexedPropDesc != null)
                {
                    // We have an indexed property.
                    for (int index = 0; index <= indexedPropDesc.MaxIndex; index++)
                    {
                        idValues.Add(GetValue(indexedPropDesc, index));
                    }
                }
                else
                {
                    idValues.Add(GetValue(propDesc));
                }
            }

            return idValues;
        }

        /// <summary>
        /// This is a method that sends the new value as an event so that any
        /// recipients can take action, e.g., a GUI control can refresh itself
        /// from the new value, or a lower-level "model" can pass the value
        /// down to whatever type of parameter store is present.
        /// </summary>
        /// <param name="value">
        /// This argument represents the new value.
        /// </param>
        /// <param name="initiator">
        /// This object is the caller of this method, and who raised the ValueChanged
        /// event. This is used to prevent recusion indirectly when handling
        /// events. Since nothing actually happens directly when we call this method,
        /// only an event is raised, then a handler could change a value back, and
        /// raise the event back to this method, and raise another event.
        /// </param>
        public virtual void ChangeValue(IdentifiedValue value, object initiator)
        {
            // A null value is dropped silently, so a refresh of a property with no value raises no
            // event.
            if (value == null)
            {
                return;
            }

            OnValueChanged(new ValueChangedEventArgs(value, initiator));
        }

        /// <summary>
        /// This method builds an IdentifiedValue from the supplied value and passes
        /// that to the ChangeValue method.
        /// </summary>
        /// <typeparam name="T">The specific type.</typeparam>
        /// <param name="propDesc">The PropDescriptor.</param>
        /// <param name="value">The new value.</param>
        /// <param name="initiator">This object is the caller of this method.</param>
        public void ChangeValue<T>(PropDescriptor<T> propDesc, T value, object initiator)
        {
            Utility.VerifyParamNotNull(propDesc, "propDesc");
            ChangeValue(propDesc.GetWrappedValue(value, PropDescriptor.GetWrappedValueOption.WrappedValue), initiator);
        }

        /// <summary>
        /// Re-reads the current value from the store and raises it as a change, so listeners resync
        /// without anything being written.
        /// </summary>
        protected void RefreshPropValue(PropDescriptor propDesc, object initiator)
        {
            Utility.VerifyParamNotNull(propDesc, "propDesc");

            IdentifiedValue idValue = GetValue(propDesc);
            ChangeValue(idValue, initiator);
        }

        protected void RefreshPropValue(IndexedPropDescriptor propDesc, int index, object initiator)
        {
            Utility.VerifyParamNotNull(propDesc, "propDesc");

            IdentifiedValue idValue = GetValue(propDesc, index);
            ChangeValue(idValue, initiator);
        }

        /// <summary>
        /// Raises one change per index from 0 through MaxIndex; indexes with no value are skipped
        /// by ChangeValue.
        /// </summary>
        protected void RefreshPropValue(IndexedPropDescriptor propDesc, object initiator)
        {
            Utility.VerifyParamNotNull(propDesc, "propDesc");

            for (int index = 0; index <= propDesc.MaxIndex; index++)
            {
                IdentifiedValue idValue = GetValue(propDesc, index);

                ChangeValue(idValue, initiator);
            }
        }

        internal protected virtual IdentifiedValue ExecuteAction(ActionDescriptor action)
        {
            return null;
        }

        internal protected virtual void CancelAction(ActionDescriptor action)
        {
        }

        /// <summary>
        /// List of PresenterBase objects or GUI components that are actively consuming
        /// this PresenterBase object, such as a ParameterTreeViewModelPresenterBase-derived
        /// object. As long as there is at least one consumer, the Presenter makes itself
        /// available to consumers.
        /// </summary>
        protected List<object> Consumers { get; private set; }

        /// <summary>
        /// Adds a consumer of this Presenter. Unique consumers may be added
        /// here, and can be checked when deactivating devices to ensure they
        /// are not in use.
        /// </summary>
        /// <param name="consumer"></param>
        public virtual void AddConsumer(object consumer)
        {
            // Duplicates are ignored, so one RemoveConsumer fully releases a consumer however
            // often it was added.
            if (Consumers.Contains(consumer) == false)
            {
                Consumers.Add(consumer);
            }
        }

        /// <summary>
        /// Removes a consumer of this Presenter. This plays a role in checks
        /// when deactivating devices to ensure they are not in use.
        /// </summary>
        /// <param name="consumer"></param>
        public virtual void RemoveConsumer(object consumer)
        {
            if (Consumers.Contains(consumer))
            {
                Consumers.Remove(consumer);
            }
        }
    }
}

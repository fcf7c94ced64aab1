using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// Represents metadata about a property (identified by an ID) along with
    /// a possible backing object on which access is made. This object also
    /// serves information about how to format the value for display, what
    /// text to display along with the property, a range of possible values,
    /// etc.
    /// </summary>
    public class PropDescriptor
    {
        /// <summary>
        /// If not null, this is the PresenterBase that owns the property, and
        /// calling ChangeValue on this will delegate the call to the presenter.
        /// </summary>
        public PresenterBase Presenter { get; set; }

        public object ID { get; set; }

        /// <summary>
        /// This is the expected type of the raw value, as it appears in the
        /// application model.
        /// </summary>
        public Type RawValueType { get; set; }

        /// <summary>
        /// If there is text associated with this property (not the value
        /// of the property itself), this member must be non-null. For example,
        /// to display text in the GUI to describe the property.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// This provides information about the set of possible values for this
        /// property. It indicates whether the value is Bounded, Unbounded,
        /// or Mapped.
        /// </summary>
        public RangeType ValueRangeType { get; set; }

        /// <summary>
        /// If the ValueRangeType = Emunerated, this represents the
        /// set of possible raw values that apply, or null if otherwise.
        /// </summary>
        protected IList<IdentifiedValue> valueRange;
        public IList<IdentifiedValue> ValueRange
        {
            get
            {
                return this.valueRange;
            }

            set
            {
                // The event fires only when a different list instance is assigned; changing items
                // inside the current list raises nothing.
                if (value != this.valueRange)
                {
                    this.valueRange = value;
                    OnValueRangeChanged(EventArgs.Empty);
                }
            }
        }
        public event EventHandler ValueRangeChanged;
        protected virtual void OnValueRangeChanged(EventArgs e)
        {
            if (ValueRangeChanged != null)
            {
                ValueRangeChanged(this, e);
            }
        }

        /// <summary>
        /// This method assigns a value range of mapped values to the
        /// ValueRange property.
        /// </summary>
        /// <param name="objects">
        /// The first of each pair of objects is the raw value, and the next is 
        /// converted to a string via ToString for display.
        /// </param>
        public void SetMappedValueRange(params object[] objects)
        {
            // An odd count is rejected, but a null array passes this check and then fails at
            // objects.Length below.
            if (objects != null && objects.Length % 2 != 0)
            {
                throw new ArgumentException("The number of arguments must be even.", "objects");
            }

            List<IdentifiedValue> valueRange = new List<IdentifiedValue>();

            // Pairs are raw value then display text, e.g. (1, "On", 0, "Off") makes two entries, 1
            // shown as "On" and 0 as "Off".
            for (int index = 0; index < objects.Length; index += 2)
            {
                valueRange.Add(new IdentifiedValue(this, objects[index])
                {
                    StringRepresentation = objects[index + 1].ToString()
                });
            }

            this.ValueRange = valueRange;
        }

        /// <summary>
        /// The default value for the property.
        /// </summary>
        private IdentifiedValue defaultValue;
        public IdentifiedValue DefaultValue
        {
            get
            {
                return this.defaultValue;
            }

            // Assigning null throws here because value.PropDesc is read without a check.
            set
            {               
                // Determine whether the value being assigned is associated with
                // this property descriptor. If not, we'll "wrap" it anyway to make sure
                // that it does have an association since it will most likely be used with
                // this property.
                if (value.PropDesc == this) 
                {
                    // Value  being assigned already wrapped, or in right value range.
                    this.defaultValue = value; 
                }
                else
                {
                    this.defaultValue = new IdentifiedValue(this, value.Value);
                }
            }
        }

        public bool IsReadOnly { get; set; }
        
        /// <summary>
        /// A reference to some object on which this property lock is based.
        /// This object is locked for the purpose of synchronized access.
        /// </summary>
        public object SyncRoot { get; protected set; }

        /// <summary>
        /// If not null, this Func can be used to create a formatted, displayable
        /// version of a non-null RawValue.
        /// </summary>
        public Func<object, string> Format { get; set; }

        private TypeConverter typeConverter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TypeConverter TypeConverter
        {
            get
            {
                // The converter is looked up once per descriptor and cached; changing RawValueType
                // afterwards does not refresh it.
                if (typeConverter == null && RawValueType != null)
                {
                    typeConverter = TypeDescriptor.GetConverter(RawValueType);
                }
                return typeConverter;
            }
        }

        public bool CanConvertFromString
        {
            get
            {
                return TypeConverter != null && TypeConverter.CanConvertFrom(typeof(string));
            }
        }

        public IdentifiedValue GetValueFromString(string stringValue)
        {
            IdentifiedValue value = null;
            object rawValue = null;
            // An empty string cannot go through the converter, so for string properties it is
            // mapped to an empty string value; for any other type an empty or null input gives
            // null.
            if (!string.IsNullOrEmpty(stringValue) && TypeConverter != null
                && TypeConverter.CanConvertFrom(typeof(string)))
            {
                rawValue = TypeConverter.ConvertFromString(stringValue);
            }
            else if (RawValueType == typeof(string) && stringValue != null &&
                TypeConverter != null && TypeConverter.CanConvertFrom(typeof(string)))
            {
                rawValue = string.Empty;
            }
            if (rawValue != null)
            {
                value = new IdentifiedValue(this, rawValue);
            }
            return value;
        }

        public enum GetWrappedValueOption
        {
            Null,                           // return null
            DefaultValue,                   // return the default value as an IdentifiedValue
            DefaultValueOrWrappedValue,     // return the default value or wrap rawValue
            WrappedValue                    // return rawValue as an IdentifiedValue if not in ValueRange.
        }

        /// <summary>
        /// This method determines if the value being set is in the available
        /// value range, and if so, returns the IdentifiedValue. If not in the
        /// value range, the value is wrapped in an IdentifiedValue object.
        /// </summary>
        /// <param name="rawValue">The raw value to be assigned.</param>
        /// <param name="notInValueRangeOption">Option for handling the case when
        /// raw value is not in the value range.
        /// </param>
        /// <returns>An IdentifiedValue object.</returns>
        public IdentifiedValue GetWrappedValue(object rawValue, GetWrappedValueOption notInValueRangeOption)
        {
            IdentifiedValue idValue = null;
            // Only a discrete range (listed values) is searched; for other range types the option below always
            // decides. A discrete descriptor with a null ValueRange throws here.
            if (ValueRangeType == RangeType.Discrete)
            {
                idValue = ValueRange.FirstOrDefault(iv => Object.Equals(iv.Value, rawValue));
            }

            if (idValue == null)
            {
                switch (notInValueRangeOption)
                {
                    case GetWrappedValueOption.Null:
                        break;
                    case GetWrappedValueOption.DefaultValue:
                        idValue = DefaultValue;
                        break;
                    case GetWrappedValueOption.DefaultValueOrWrappedValue:
                        idValue = DefaultValue ?? new IdentifiedValue(this, rawValue);
                        break;
                    case GetWrappedValueOption.WrappedValue:
                        idValue = new IdentifiedValue(this, rawValue);
                        break;
                }
            }
            return idValue;
        }

        internal void CheckType(object rawValue)
        {
            // Null values and descriptors without a type always pass.
            if (rawValue != null && this.RawValueType != null)
            {
                bool isExpectedType = true;

                if (this.RawValueType.IsValueType)
                {
                    // For Nullable<T> a boxed value has the underlying type, so it is compared
                    // with T rather than with Nullable<T>.
                    if (!Types.IsNullable(this.RawValueType))
                    {
                        // Non-nullable value types must match exactly; an int is rejected for a
                        // long property.
                        isExpectedType = rawValue.GetType() == this.RawValueType;
                    }
                    else
                    {
                        // A "Nullable" (AKA Nullable<T>) type has to be handled differently
                        // because it does not implement IsAssignableFrom same as other types.
                        isExpectedType = rawValue == null || rawValue.GetType() == Nullable.GetUnderlyingType(this.RawValueType);
                    }
                }
                else
                {
                    isExpectedType = this.RawValueType.IsAssignableFrom(rawValue.GetType());
                }

                if (!isExpectedType)
                {
                    throw new TypeMismatchException(RawValueType, rawValue.GetType());
                }
            }
        }

        /// <summary>
        /// Presents the object for debugging visibility.
        /// </summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString()
        {
            if (ID == null)
            {
                if (Text == null)
                {
                    return base.ToString();
                }
                else
                {
                    return Text;
                }
            }
            return ID.ToString();
        }


        public PropDescriptor(PresenterBase presenter, Type rawValueType)
        {
            Presenter = presenter;
            RawValueType = rawValueType;

            ValueRangeType = RangeType.Unbounded;
            SyncRoot = new object();
        }
    }

    /// <summary>
    /// A generic version of the PropDescriptor.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public class PropDescriptor<T> : PropDescriptor
    {
        /// <summary>
        /// The base constructor already sets these; they are assigned again here.
        /// </summary>
        public PropDescriptor(PresenterBase presenter) 
            : base(presenter, typeof(T))
        {
            ValueRangeType = RangeType.Unbounded;
            SyncRoot = new object();
        }

        /// <summary>
        /// A generic version of the raw default value.
        /// </summary>
        public T RawDefaultValue
        {
            get
            {
                return this.DefaultValue != null ? (T)this.DefaultValue.Value : default(T);
            }

            set
            {
                SetDefaultValue(value);
            }
        }

        /// <summary>
        /// A generic version of the raw value range.
        /// </summary>
        public IEnumerable<T> RawValueRange
        {
            get
            {
                List<T> values = null;
                if (this.ValueRange != null)
                {
                    values = new List<T>(this.ValueRange.Count);
                    foreach (IdentifiedValue idVal in this.ValueRange)
                    {
                        values.Add(idVal != null ? (T)idVal.Value : default(T));
                    }
                }
                return values;
            }

            set
            {
                SetValueRange(value);
            }
        }

        public void SetDefaultValue(T rawValue)
        {
            IdentifiedValue idValue = null;
            if (this.ValueRange != null)
            {
                // Reuses the matching range entry so the default keeps its display text; a null
                // rawValue is not supported here because Equals is called on the entry's value.
                idValue = this.ValueRange.FirstOrDefault(iv => iv != null && iv.Value.Equals(rawValue));
            }
            if (idValue == null)
            {
                idValue = new IdentifiedValue(this, rawValue);
            }
            this.DefaultValue = idValue;
        }

        /// <summary>
        /// A generic version of the SetValueRange method.
        /// </summary>
        /// <param name="objects"></param>
        public void SetValueRange(params T[] objects)
        {
            List<IdentifiedValue> valueRange = new List<IdentifiedValue>();

            // A null array throws here, unlike the IEnumerable overload, which sets the range to
            // null.
            foreach (T obj in objects)
            {
                valueRange.Add(new IdentifiedValue(this, obj));
            }
            this.ValueRange = valueRange;
        }

        /// <summary>
        /// A generic version of the SetValueRange method.
        /// </summary>
        /// <param name="values"></param>
        public void SetValueRange(IEnumerable<T> values)
        {
            List<IdentifiedValue> valueRange = null;
            if (values != null)
            {
                valueRange = new List<IdentifiedValue>();

                foreach (T value in values)
                {
                    valueRange.Add(new IdentifiedValue(this, value));
                }
            }
            this.ValueRange = valueRange;
        }

        /// <summary>
        /// This method gets a current value for the property from the backing store.
        /// </summary>
        /// <returns></returns>
        public T GetCurrValue()
        {
            // Needs a presenter; with none set this throws. The default value, or default(T), is
            // what comes back when the store has no value.
            return Presenter.GetValue(this, this.DefaultValue != null ? (T)this.DefaultValue.Value : default(T));
        }
    }
}

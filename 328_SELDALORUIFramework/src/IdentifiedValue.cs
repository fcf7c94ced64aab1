using System;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// Contains a value and an optional string representation.
    /// The string representation can provide an alias for the value in drop-down lists.
    /// </summary>
    public class IdentifiedValue : IEquatable<IdentifiedValue>, ICloneable
    {
        /// <summary>
        /// Drop-downs display this property, so the string must match StringRepresentation's name.
        /// </summary>
        public const string DisplayMember = "StringRepresentation";
        /// <summary>
        /// Marks "no runtime index".
        /// </summary>
        public const int DefaultIndex = Int32.MinValue;

        #region Private Members

        private Object rawValue;
        private string stringRepresentation;

        #endregion

        /// <summary>
        /// Initializes an <c>IdentifiedValue</c> instance.
        /// </summary>
        public IdentifiedValue()
        {
            Index = DefaultIndex;
        }

        /// <summary>
        /// Initializes an <c>IdentifiedValue</c> instance.
        /// </summary>
        /// <param name="propDesc">The property descriptor to which we belong.</param>
        /// <param name="value">The value.</param>
        public IdentifiedValue(PropDescriptor propDesc, Object value)
        {
            // PropDesc is assigned before Value, so the Value setter can check the type.
            PropDesc = propDesc;
            Index = DefaultIndex;
            Value = value;
        }

        /// <summary>
        /// Initializes an <c>IdentifiedValue</c> instance.
        /// </summary>
        /// <param name="propDesc">The property descriptor to which we belong.</param>
        /// <param name="index">The runtime array index applicable to this object.</param>
        /// <param name="value">The value.</param>
        public IdentifiedValue(IndexedPropDescriptor propDesc, Int32 index, Object value)
            : this((PropDescriptor)propDesc, value)
        {
            // The chained constructor first sets DefaultIndex, which is overwritten here.
            Index = index;
        }

        /// <summary>
        /// Gets the associated <c>PropDescriptor</c> instance.
        /// </summary>
        public PropDescriptor PropDesc
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the contained value.
        /// </summary>
        public Object Value
        {
            get
            {
                return rawValue;
            }
            set
            {
                if (PropDesc != null)
                {
                    PropDesc.CheckType(value);
                }
                rawValue = value;
            }
        }

        public Int32 Index
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets an optional string representation.
        /// </summary>
        public string StringRepresentation
        {
            get
            {
                // Explicit text wins. Otherwise the descriptor's Format is used, then ToString. A
                // null Value with no explicit text yields null.
                string repr = stringRepresentation;

                if (repr == null && Value != null)
                {
                    if (PropDesc != null && PropDesc.Format != null)
                    {
                        repr = PropDesc.Format(Value);
                    }
                    else
                    {
                        repr = Value.ToString();
                    }
                }

                return repr;
            }
            set
            {
                stringRepresentation = value;
            }
        }

        /// <summary>
        /// Gets this instance.
        /// </summary>
        public IdentifiedValue This
        {
            get
            {
                return this;
            }
        }

        /// <inheritdoc cref="Object.Equals(Object)"/>
        public override Boolean Equals(Object obj)
        {
            // Both sides are unwrapped to raw values. An IdentifiedValue therefore equals a bare
            // raw value of equal content, and Index, PropDesc and text are ignored. A null obj
            // equals only when Value is null.
            Object first  = ((Object)this).ToRawValue();
            Object second = obj.ToRawValue();

            return first == second || (first != null && first.Equals(second));
        }

        /// <inheritdoc cref="Object.GetHashCode"/>
        public override Int32 GetHashCode()
        {
            // Hashes only Value, matching Equals between IdentifiedValues.
            return Value != null ? Value.GetHashCode() : 0;
        }

        /// <inheritdoc cref="Object.ToString"/>
        public override string ToString()
        {
            return StringRepresentation;
        }

        public Boolean Equals(IdentifiedValue other)
        {
            return Equals((Object)other);
        }

        public static Boolean operator ==(IdentifiedValue a, IdentifiedValue b)
        {
            // Reference equality first covers both-null. A null left side never equals a non-null
            // right side.
            return (Object)a == (Object)b || ((Object)a != null && a.Equals(b));
        }

        public static Boolean operator !=(IdentifiedValue a, IdentifiedValue b)
        {
            return !(a == b);
        }

        public Object Clone()
        {
            // Shallow copy: Value and PropDesc references are shared.
            return MemberwiseClone();
        }
    }

    public static class IdentifiedValueExtensions
    {
        public static Object ToRawValue(this Object obj)
        {
            // Note: IdentifiedValue.Equals() is overly strict when dealing with mixed types.
            // If obj is an IdentifiedValue, return the contained raw value to relax this.
            IdentifiedValue iv = obj as IdentifiedValue;
            // The Object cast avoids the overloaded == operator, which would call Equals and
            // recurse.
            return (Object)iv == null ? obj : iv.Value;
        }
    }
}

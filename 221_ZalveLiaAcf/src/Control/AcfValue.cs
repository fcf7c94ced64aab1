using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Acf.Control
{
    [TypeConverter(typeof(AcfValueTypeConverter))]
    public class AcfValue : AcfElement, IAcfValue
    {
        /// <summary>
        /// Sentinel for "no value"; it is recognised only by reference, so a new AcfValue wrapping
        /// an object is never equal to it under IsNullOrNoValue.
        /// </summary>
        public static readonly IAcfValue NoValue = new AcfValue(new Object());

        protected readonly Object _value;
        private readonly IAcfDataType _dataType;

        /// <summary>
        /// Creates an <see cref="AcfValue"/>.
        /// </summary>
        /// <param name="value"> value </param>
        public AcfValue(object value)
            : this(value, null)
        {
        }

        /// <summary>
        /// Creates an <see cref="AcfValue"/>.
        /// </summary>
        /// <param name="value"> value </param>
        /// <param name="dataType"> dataType </param>
        public AcfValue(Object value, IAcfDataType dataType)
        {
            _value = value;
            _dataType = dataType;
        }

        [ExcludeFromCodeCoverage]
        public static Boolean IsNullOrNoValue(IAcfValue value)
        {
            // Reference comparison is needed because Equals compares wrapped values, and the
            // sentinel wraps a fresh object.
            return (value == null) || ReferenceEquals(value, NoValue);
        }

        public static Boolean IsOfDataType(IAcfValue value, AcfStandardDataType type)
        {
            // False when the value or its data type is null, so untyped values never match any
            // standard type.
            return (value != null) && (value.DataType != null) &&
                   (value.DataType.StandardDataType == type);
        }

        public IAcfDataType DataType
        {
            get { return _dataType; }
            // The data type is fixed at construction; assigning always throws.
            set { throw new NotSupportedException(); }
        }

        [ExcludeFromCodeCoverage]
        public virtual String ToString(String format, IFormatProvider formatProvider)
        {
            return ToString();
        }

        public Object Value
        {
            get { return _value; }
        }

        public override String ToString()
        {
            // Null, NoValue and a null wrapped value all print as an empty string.
            if (IsNullOrNoValue(this) || (_value == null))
                return string.Empty;
            return _value.ToString();
        }

        public override Boolean Equals(Object obj)
        {
            // Two values are equal when their wrapped objects are equal; when this value wraps
            // null, this falls back to reference equality.
            if (obj is AcfValue && (_value != null))
                return _value.Equals(((AcfValue)obj)._value);
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash follows the wrapped object, matching Equals; when it is null, the hash is
            // reference based.
            return (_value != null) ? _value.GetHashCode() : base.GetHashCode();
        }
    }
}

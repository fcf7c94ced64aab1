namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;

    using Logger = TORLELIX.Logger.GSRLogger;
    using System.Diagnostics;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;

    /// <summary>
    /// Each instance holds its value as text; RealValue converts that text to ValueType on demand,
    /// and GetBuffer/SetBuffer move between that text and the bytes sent to the device.
    /// </summary>
    [Serializable]
    /// <summary>
    /// The Base class of common CIP Data Type
    /// </summary>
    public class CIPDataType : CIPElement, ICIPDataType
    {
        #region Field

        /// <summary>
        /// Created on first use by the Logger property and shared by every instance of this class.
        /// </summary>
        private static Logger logger_;

        /// <summary>
        /// The buffer size of this data type
        /// </summary>
        protected int buffSize_;

        private string value_;

        #endregion

        #region Constructors

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Logger Logger
        {
            get
            {
                // Not synchronized, so two threads arriving at once may each create a logger; the
                // later one replaces the earlier.
                if (logger_ == null)
                {
                    logger_ = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// CIPDataType constructs
        /// </summary>
        public CIPDataType(object parent)
        {
            Parent = parent;
            value_ = string.Empty;
            DefaultValue = string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// gets or sets a value indicating whether the CIP Data type is readonly
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // Read-only state is not held here; it comes from the nearest enclosing field or
                // attribute, skipping any compound types in between.
                ICIPElement parent = GetParentFieldOrAttribute(this);

                // A data type with no field or attribute above it has no defined read-only state,
                // so this throws instead of guessing a default.
                if(parent == null)
                {
                    string ex = string.Format("The parent is not a CIPFiled or CIPAttribute Data Type, Full Name:{0}", FullName);
                    Logger.Error(ex);
                    throw new Exception(ex);
                }

                return parent.IsReadOnly;
            }
        }

        /// <summary>
        /// Walks up the Parent chain one level at a time and returns the first ancestor that is a
        /// field or attribute. Returns null when the chain ends or reaches a parent that is not an
        /// ICIPElement.
        /// </summary>
        private static ICIPElement GetParentFieldOrAttribute(ICIPElement child)
        {
            while (true)
            {
                if(child == null)
                {
                    return null;
                }

                ICIPElement parent = child.Parent as ICIPElement;

                if (parent is ICIPField || parent is ICIPAttribute)
                {
                    return parent;
                }

                child = parent;
            }
        }

        /// <summary>
        /// gets or sets the full name of this CIP Data Type
        /// </summary>
        public override string FullName
        {
            get
            {
                ICIPElement parent = Parent as ICIPElement;

                if (parent == null)
                {
                    throw new Exception("The Parent property must be set.");
                }

                // Inside a compound type several items can share a TypeName, so the item's index
                // is inserted to keep the name unique. For example, item 2 of type "UINT" under
                // "A" becomes "A/2UINT".
                ICIPComposeDataType composeDataType = parent as ICIPComposeDataType;

                if (composeDataType == null)
                {
                    return parent.FullName + "/" + this.TypeName;
                }

                // FullName is also the key used by Serialize and Deserialize, so changing this
                // format makes previously saved data unreadable.
                return parent.FullName + "/" + composeDataType.GetItemIndex(this) + this.TypeName;
            }
        }

        /// <summary>
        /// gets and/or sets the buffer size of this CIP Data Type
        /// </summary>
        public override int BuffSize
        {
            get
            {
                // Zero means "not set yet", so the size is worked out from the marshalled size of
                // ValueType and then cached. For example, a UInt16 value type gives 2. An explicit
                // non-zero size set earlier is kept.
                if (buffSize_ == 0 && ValueType != null)
                {
                    buffSize_ = Marshal.SizeOf(ValueType);
                }

                return buffSize_;
            }
            set
            {
                buffSize_ = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// sets a string value for this CIP Data Type
        /// </summary>
        /// <param name="value">the string value of the CIP Data Type</param>
        public override bool SetValue(string value)
        {
            // ValueChanged is raised only when the text actually changes, compared ordinally, so
            // setting the same value again does nothing.
            if (value_.EqualsOrdinal(value) == false)
            {
                value_ = value;
                OnValueChanged(this, new EventArgs());
            }

            return true;
        }

        /// <summary>
        /// gets a string value of this CIP Data Type
        /// </summary>
        /// <returns>a string value</returns>
        public override string GetValue()
        {
            return value_;
        }

        /// <summary>
        /// sets a buffer common byte array for this CIP Data Type
        /// </summary>
        /// <param name="buf">the bytes array</param>
        public override void SetBuffer(byte[] buf)
        {
            try
            {
                // ToType converts the device bytes to ValueType, and the result is stored as its
                // ToString text.
                object val = ConvertUtil.ToType(buf, ValueType);
                Value = val.ToString();
            }
            catch (System.Exception exp)
            {
                // The original exception type and stack trace are dropped here; only the message
                // is passed on.
                throw new Exception(exp.Message);
            }
        }

        /// <summary>
        /// gets a buffer common byte array for this CIP Data Type
        /// </summary>
        /// <returns>a byte array</returns>
        public override byte[] GetBuffer()
        {
            byte[] buffer = null;

            try
            {
                // RealValue is null when the text cannot be converted to ValueType, and that null
                // is what gets passed to ToBytes.
                buffer = ConvertUtil.ToBytes(RealValue, BuffSize);
                return buffer;
            }
            catch (System.Exception exp)
            {
                throw new Exception(exp.Message);
            }
        }

        /// <summary>
        /// Serializes the information into ISerializable interface
        /// </summary>
        public override void Serialize(SerializationInfo info)
        {
            if (info == null)
            {
                return;
            }

            // The value is stored under FullName, so every element in one SerializationInfo must
            // have a distinct FullName.
            info.AddValue(this.FullName, this.Value);
        }

        /// <summary>
        /// Deserializes the information from the serialized info
        /// </summary>
        public override void Deserialize(SerializationInfo info)
        {
            // Unlike Serialize, there is no null check on info here.
            Value = info.GetValue(FullName, typeof(string)) as string;
        }

        /// <summary>
        /// Compare this object with another one
        /// </summary>
        public override bool Compare(ICIPElement obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            CIPDataType rhs = obj as CIPDataType;
            // Two instances are equal only if the base comparison passes and their texts match
            // ordinally.
            return rhs != null && base.Compare(obj) && Value.EqualsOrdinal(rhs.Value);
        }

        /// <summary>
        /// gets and/or sets a string type name of this CIP Data Type.
        /// you can get more detail information about this name from
        /// the CIP(control and Information Protocol Specification) Specification
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// gets and/or or sets the string default value of this CIP Data Type
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets the string value of this CIP Data Type
        /// </summary>
        /// <remarks>
        /// same as the property Value
        /// </remarks>
        public string Value
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// gets and/or sets the type of the value
        /// as defined by the underlying system
        /// </summary>
        public virtual Type ValueType { get; set; }

        /// <summary>
        /// returns the CIP Data type real value
        /// </summary>
        public virtual object RealValue
        {
            get
            {
                object val = null;
                try
                {
                    // Conversion failures are swallowed, so callers see null instead of an
                    // exception for text that is not a valid ValueType value.
                    val = ConvertUtil.ToType(Value, ValueType);
                }
                catch{}
                
                return val;
            }
        }

        /// <summary>
        /// gets or sets a value indicating whether the CIP Data Type is a combined complex data type
        /// </summary>
        public bool IsComposeType { get; set; }

        /// <summary>
        /// return the value validation result
        /// </summary>
        public virtual string Validate()
        {
            // If the validation need special validator, the derived class should implement it
            return null;
        }

        /// <summary>
        /// gets or sets the external validator routine
        /// </summary>
        public string ExternalValidator { get; set; }

        /// <summary>
        /// Climbs the parent chain until it finds an element with a non-empty Name. Returns empty
        /// if it reaches the root without finding one.
        /// </summary>
        public virtual string GetName(ICIPElement Elem)
        { 

            if (!string.IsNullOrEmpty(Elem.Name))
            {
                return Elem.Name;
            }
            else if (Elem.Parent == null)
            {
                return string.Empty;
            }
            else
            {
                return GetName((ICIPElement)Elem.Parent);
            }
        }

        public virtual string GetDisplayName(ICIPElement Elem)
        {
            string ElementName = string.Empty;

            ElementName = GetName(Elem);
            // If the name has a localized resource entry, that text is shown; otherwise the raw
            // name is used.
            if (!String.IsNullOrEmpty(ConfigValidatorRes.ResourceManager.GetString(ElementName)))
            {
                return ConfigValidatorRes.ResourceManager.GetString(ElementName);
            }
            else
            {
                return ElementName;
            }
        }

        /// <summary>
        /// Set CIP Data Type as its default value.
        /// </summary>
        public virtual void SetDefaultValue()
        {
            Value = DefaultValue;
        }
        #endregion
    }
}

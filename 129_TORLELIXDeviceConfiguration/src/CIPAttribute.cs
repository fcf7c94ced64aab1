namespace TORLELIX.DeviceConfiguration
{
    using System;
    using System.Runtime.Serialization;
    using Logger;
    using ModelInterface.Common;

    /// <summary>
    /// This class implements an CIP attribute defined in the CIP specification.
    /// </summary>
    public class CIPAttribute : CIPElement, ICIPAttribute
    {
        /// <summary>
        /// The field backs DataType so the setter can attach the change handler.
        /// </summary>
        private ICIPDataType dataType_;

        /// <summary>
        /// Initializes a new instance of the CIPAttribute class.
        /// </summary>
        /// <param name="parent">The parent of the attribute.</param>
        public CIPAttribute(object parent)
            : base()
        {
            Parent = parent;
        }

        /// <summary>
        /// Gets the fullname of the CIP attribute. 
        /// </summary>
        public override string FullName
        {
            // Parent must be an IConfigObject. Any other parent, or null, makes this throw. For
            // example, a key of "Dev1" and a name of "Speed" give "Dev1/Speed".
            get 
            {
                var nodeInfo = Parent as IConfigObject;
                return nodeInfo.Key + "/" + Name;
            }
        }

        /// <summary>
        /// Gets or sets the buffer size of the CIPAttribute.
        /// </summary>
        public override int BuffSize { get; set; }

        /// <summary>
        /// Gets or sets the data type of the CIP attribute. 
        /// </summary>
        public override ICIPDataType DataType 
        {
            get
            {
                return dataType_;
            }

            set
            {
                dataType_ = value;
                if (dataType_ != null)
                {
                    // The handler is removed before it is added, so assigning the same type twice
                    // subscribes only once. A type that is replaced keeps its old subscription.
                    dataType_.ValueChanged -= OnValueChanged;
                    dataType_.ValueChanged += OnValueChanged;
                }
            }
        }

        /// <summary>
        /// Gets or sets the consumed ID of the attribute.
        /// </summary>
        public int AttrID { get; set; }

        /// <summary>
        /// Sets the element's value to a specified value.
        /// </summary>
        /// <param name="value">Sets its value with the specified value.</param>
        /// <returns>True is setting the value succeeds, otherwise will return false.</returns>
        public override bool SetValue(string value)
        {
            // Composite types have no single string value, so they report failure here instead of
            // taking one.
            if (DataType != null && !DataType.IsComposeType)
            {
                DataType.Value = value;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the element's value.
        /// </summary>
        /// <returns>Return the element's value.</returns>
        public override string GetValue()
        {
            if (DataType != null && !DataType.IsComposeType)
            {
                return DataType.Value;
            }
            else
            {
                // Null means either that there is no data type or that the type is composite.
                return null;
            }
        }

        /// <summary>
        /// Sets byte array to buffer for this CIP element.
        /// </summary>
        /// <param name="buf">The buffer of CIP element.</param>
        public override void SetBuffer(byte[] buf)
        {
            if (DataType == null)
            {
                throw new Exception(string.Format("Fatal Error: Data type of attribute {0} is null.", Name));
            }

            DataType.SetBuffer(buf);
        }

        /// <summary>
        /// Gets bytes array from CIP element.
        /// </summary>
        /// <returns>The bytes array.</returns>
        public override byte[] GetBuffer()
        {
            // Unlike SetBuffer, this does not check for a null DataType, so calling it with none
            // throws NullReferenceException.
            return DataType.GetBuffer();
        }

        /// <summary>
        /// Raised when value of this element is changed.
        /// </summary>
        public override void OnValueChanged(object sender, EventArgs args)
        {
            // The sender is replaced with the attribute, so listeners always see the attribute
            // rather than the inner data type that changed.
            base.OnValueChanged(this, args);
        }

        /// <summary>
        /// Serializes the object data.
        /// </summary>
        /// <param name="info">The serialization output arguement.</param>
        public override void Serialize(SerializationInfo info)
        {
            // The attribute writes only its data type's values. The name and AttrID are not
            // carried.
            DataType.Serialize(info);
        }

        /// <summary>
        /// Deserializes the object data.
        /// </summary>
        /// <param name="info">The deserialization input arguement.</param>
        public override void Deserialize(SerializationInfo info)
        {
            DataType.Deserialize(info);
        }

        /// <summary>
        /// Compares this element to other element whether they are equal.
        /// </summary>
        /// <param name="obj">The other element for compare.</param>
        /// <returns>True for equal, otherwise false.</returns>
        public override bool Compare(ICIPElement obj)
        {
            // A reference check comes first, so an element equals itself without walking its data
            // type.
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            var rhs = obj as CIPAttribute;
            // Equality needs a CIPAttribute with the same path, the same AttrID and an equal data
            // type. DataType must be non-null here.
            return rhs != null && base.Compare(obj) && AttrID == rhs.AttrID && DataType.Compare(rhs.DataType);
        }
    }
}

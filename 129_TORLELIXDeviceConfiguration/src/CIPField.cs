using System;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using System.Runtime.Serialization;

namespace TORLELIX.DeviceConfiguration
{
    /// <summary>
    /// represent a field in a CIP file
    /// </summary>
    public class CIPField : CIPElement, ICIPField
    {
        #region Data member
        private ICIPDataType dataType_;
        #endregion Data member

        #region Constructor
        public CIPField(object parent)
        {
            Parent = parent;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// offset of the field in the host file
        /// </summary>
        public int Offset
        {
            get;
            set;
        }

        /// <summary>
        /// The full name of a CIP field:/FileType/Name
        /// </summary>
        public override string FullName
        {
            get
            {
                // The parent must be an IConfigObject; any other parent makes this throw.
                IConfigObject parent = Parent as IConfigObject;
                return parent.Key + "/" + Name;
            }
        }

        /// <summary>
        /// data type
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
                    // Removing before adding avoids a double subscription when the same data type
                    // is assigned again.
                    dataType_.ValueChanged -= OnValueChanged;
                    dataType_.ValueChanged += OnValueChanged;
                }
            }
        }

        /// <summary>
        /// get the data type's buffer size
        /// </summary>
        public override int BuffSize
        {
            get
            {
                // A field with no data type has size 0; setting the size is ignored.
                return DataType != null ? DataType.BuffSize : 0;
            }
            set { }
        }

        #endregion Public Properties

        #region Public Method

        /// <summary>
        /// Set the value of data type
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool SetValue(string value)
        {
            // Compose types cannot be set from one string, so false is returned and nothing
            // changes.
            if (DataType != null && !DataType.IsComposeType)
            {
                DataType.Value = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the value of data type
        /// </summary>
        /// <returns></returns>
        public override string GetValue()
        {
            return (DataType != null && !DataType.IsComposeType) ? DataType.Value : null;
        }

        /// <summary>
        /// Set the buffer of data type
        /// </summary>
        /// <param name="buf"></param>
        public override void SetBuffer(byte[] buf)
        {
            if (DataType == null)
            {
                throw new Exception(string.Format("Fatal Error: data type of field {0} is null.", Name));
            }

            DataType.SetBuffer(buf);
        }

        /// <summary>
        /// Get the buffer of data type
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBuffer()
        {
            // Unlike SetBuffer, a missing data type here gives a NullReferenceException.
            return DataType.GetBuffer();
        }

        /// <summary>
        /// Re-implement it to trigger subscriber's action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void OnValueChanged(object sender, EventArgs args)
        {
            // The field is passed on as the sender in place of the data type.
            base.OnValueChanged(this, args);
        }

        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="info"></param>
        public override void Serialize(SerializationInfo info)
        {
            DataType.Serialize(info);
        }

        /// <summary>
        /// Deserialization
        /// </summary>
        /// <param name="info"></param>
        public override void Deserialize(SerializationInfo info)
        {
            DataType.Deserialize(info);
        }

        /// <summary>
        /// Compare two config objects
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Compare(ICIPElement obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            CIPField otherField = obj as CIPField;

            if (otherField != null)
            {
                // Fields are equal only if the base check passes, the offsets match and the data
                // types compare equal.
                return base.Compare(obj) && Offset == otherField.Offset
                    && DataType.Compare(otherField.DataType);
            }
            else
            {
                return false;
            }
        }

        #endregion Public Method
    }
}

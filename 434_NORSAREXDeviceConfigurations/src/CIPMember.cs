using System;
using System.Runtime.Serialization;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// An attribute of a CIP object or a field of a CIP file: an id and a name over one data type.
    /// Its full name is the object key and its name ("00010001/VendorID").
    /// </summary>
    public abstract class CIPMember : ICIPIdentifiable
    {
        private CIPDataType dataType_;

        protected CIPMember(int id, string name, CIPDataType dataType)
        {
            Id = id;
            Name = name;
            DataType = dataType;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public ICIPBase Parent { get; internal set; }

        public string FullName
        {
            get
            {
                var owner = Parent as IConfigObject;
                return (owner == null ? string.Empty : owner.Key) + "/" + Name;
            }
        }

        public ICIPDataType DataType
        {
            get { return dataType_; }
            set
            {
                if (dataType_ != null) dataType_.ValueChanged -= DataType_ValueChanged;
                dataType_ = (CIPDataType)value;
                dataType_.Parent = this;
                dataType_.ValueChanged += DataType_ValueChanged;
            }
        }

        internal CIPDataType Type
        {
            get { return dataType_; }
        }

        public int BufferSize
        {
            get { return dataType_.BufferSize; }
        }

        public bool IsReadOnly { get; set; }

        public event EventHandler<EventArgs> ValueChanged;

        private void DataType_ValueChanged(object sender, EventArgs e)
        {
            var handler = ValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public bool SetValue(string value)
        {
            return dataType_.SetValue(value);
        }

        public string GetValue()
        {
            return dataType_.GetValue();
        }

        public void SetBuffer(byte[] buffer)
        {
            dataType_.SetBuffer(buffer);
        }

        public byte[] GetBuffer()
        {
            return dataType_.GetBuffer();
        }

        public void Serialize(SerializationInfo info)
        {
            dataType_.Serialize(info);
        }

        public void Deserialize(SerializationInfo info)
        {
            dataType_.Deserialize(info);
        }

        public bool Compare(ICIPBase obj)
        {
            return dataType_.Compare(obj);
        }

        public void CopyTo(ICIPBase dest)
        {
            dataType_.CopyTo(dest);
        }
    }

    /// <summary>A class or instance attribute of a CIP object.</summary>
    public class CIPAttribute : CIPMember, ICIPAttribute
    {
        public CIPAttribute(int id, string name, CIPDataType dataType)
            : base(id, name, dataType)
        {
        }
    }

    /// <summary>A field of a CIP file.</summary>
    public class CIPField : CIPMember, ICIPField
    {
        public CIPField(int id, string name, CIPDataType dataType)
            : base(id, name, dataType)
        {
        }
    }
}

using System;
using System.Linq;
using System.Runtime.Serialization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// A CIP data type inside an attribute or a file field. Its full name is the parent's full
    /// name, a slash, its index inside a structure or array (nothing at the top) and its type
    /// name, e.g. "00010001/Revision/STRUCT/0USINT". Values are kept as little-endian bytes.
    /// </summary>
    public abstract class CIPDataType : ICIPDataType
    {
        private EventHandler<EventArgs> valueChanged_;

        protected CIPDataType(string typeName)
        {
            TypeName = typeName;
        }

        public string Name { get; set; }

        public string TypeName { get; set; }

        public string DefaultValue { get; set; }

        public bool IsReadOnly { get; set; }

        public ICIPBase Parent { get; internal set; }

        public string FullName
        {
            get
            {
                var parent = Parent as ICIPElement;
                var composite = Parent as CIPCompositeType;
                string index = composite == null ? string.Empty : composite.GetElementIndex(this).ToString();
                return (parent == null ? string.Empty : parent.FullName) + "/" + index + TypeName;
            }
        }

        /// <summary>A data type is its own data type.</summary>
        public ICIPDataType DataType
        {
            get { return this; }
            set { throw new NotSupportedException("A CIP data type has no other data type."); }
        }

        public abstract int BufferSize { get; }

        public abstract string Value { get; set; }

        public virtual object RealValue
        {
            get { return Value; }
        }

        public virtual Type ValueType
        {
            get { return typeof(string); }
        }

        public event EventHandler<EventArgs> ValueChanged
        {
            add { valueChanged_ += value; }
            remove { valueChanged_ -= value; }
        }

        /// <summary>Reads the value from <paramref name="data"/> at the offset; returns the offset after it.</summary>
        internal abstract int Read(byte[] data, int offset);

        public abstract byte[] GetBuffer();

        public void SetBuffer(byte[] buffer)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");
            Read(buffer, 0);
        }

        public string GetValue()
        {
            return Value;
        }

        /// <summary>False when the text is no value of this type.</summary>
        public bool SetValue(string value)
        {
            try
            {
                Value = value;
                return true;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is LcException || e is ArgumentException)
            {
                return false;
            }
        }

        public abstract ICIPBase Clone(ICIPBase parent);

        protected void OnValueChanged()
        {
            var handler = valueChanged_;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>Copies name, default and read-only flag to a clone.</summary>
        protected T CloneInto<T>(T clone, ICIPBase parent) where T : CIPDataType
        {
            clone.Name = Name;
            clone.DefaultValue = DefaultValue;
            clone.IsReadOnly = IsReadOnly;
            clone.Parent = parent;
            clone.Read(GetBuffer(), 0);
            return clone;
        }

        #region ICIPBase

        public void Serialize(SerializationInfo info)
        {
            info.AddValue(FullName, GetBuffer());
        }

        public void Deserialize(SerializationInfo info)
        {
            SetBuffer((byte[])info.GetValue(FullName, typeof(byte[])));
        }

        public bool Compare(ICIPBase obj)
        {
            var other = obj as ICIPElement;
            return other != null && other.GetBuffer().SequenceEqual(GetBuffer());
        }

        public void CopyTo(ICIPBase dest)
        {
            var element = dest as ICIPElement;
            if (element != null) element.SetBuffer(GetBuffer());
        }

        #endregion

        public override string ToString()
        {
            return FullName + "=" + Value;
        }
    }
}

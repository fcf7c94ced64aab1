using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// A CIP STRUCT or ARRAY: its elements follow one another in the buffer. An element's full
    /// name holds its index, so that of element 2 of a structure holding a UINT ends in
    /// "STRUCT/2UINT". The value reads as the bytes in hex ("0x01 0x02").
    /// </summary>
    public class CIPCompositeType : CIPDataType, ICIPCompositeDataType
    {
        private readonly List<CIPDataType> elements_ = new List<CIPDataType>();

        public CIPCompositeType(string typeName)
            : base(typeName)
        {
        }

        public IList<CIPDataType> Elements
        {
            get { return elements_.AsReadOnly(); }
        }

        public void AddElement(CIPDataType element)
        {
            element.Parent = this;
            element.ValueChanged += Element_ValueChanged;
            elements_.Add(element);
        }

        private void Element_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        public override int BufferSize
        {
            get { return elements_.Sum(e => e.BufferSize); }
        }

        public override string Value
        {
            get { return ConvertUtil.ConvertBytesToHexString(GetBuffer()); }
            set { SetBuffer(ConvertUtil.ConvertStringToBytes(value)); }
        }

        internal override int Read(byte[] data, int offset)
        {
            foreach (var element in elements_)
            {
                offset = element.Read(data, offset);
            }
            return offset;
        }

        public override byte[] GetBuffer()
        {
            return elements_.SelectMany(e => e.GetBuffer()).ToArray();
        }

        public override ICIPBase Clone(ICIPBase parent)
        {
            var clone = new CIPCompositeType(TypeName);
            foreach (var element in elements_)
            {
                clone.AddElement((CIPDataType)element.Clone(clone));
            }
            return CloneInto(clone, parent);
        }

        #region ICIPCompositeDataType

        public uint ElementsCount
        {
            get { return (uint)elements_.Count; }
        }

        public ICIPDataType GetElement(uint elementIndex)
        {
            return elementIndex < elements_.Count ? elements_[(int)elementIndex] : null;
        }

        /// <summary>The element of that name, or of that index with or without its type name ("2" or "2UINT").</summary>
        public ICIPDataType GetElement(string elementName)
        {
            for (int i = 0; i < elements_.Count; i++)
            {
                var element = elements_[i];
                string index = i.ToString(CultureInfo.InvariantCulture);
                if (element.Name == elementName || index == elementName || index + element.TypeName == elementName) return element;
            }
            return null;
        }

        public uint? GetElementIndex(ICIPDataType element)
        {
            int index = elements_.IndexOf(element as CIPDataType);
            return index < 0 ? (uint?)null : (uint)index;
        }

        public string GetValue(string elementName)
        {
            var element = GetElement(elementName);
            return element == null ? null : element.Value;
        }

        public string GetValue(uint elementIndex)
        {
            var element = GetElement(elementIndex);
            return element == null ? null : element.Value;
        }

        public void SetValue(string elementName, string value)
        {
            var element = GetElement(elementName);
            if (element == null) throw new LcException(ToString(), string.Format("{0} has no element {1}.", FullName, elementName));
            element.Value = value;
        }

        public void SetValue(uint elementIndex, string value)
        {
            var element = GetElement(elementIndex);
            if (element == null) throw new LcException(ToString(), string.Format("{0} has no element {1}.", FullName, elementIndex));
            element.Value = value;
        }

        #endregion
    }
}

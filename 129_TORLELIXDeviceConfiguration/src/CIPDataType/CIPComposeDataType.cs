namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Logger;
    using ModelInterface.Common;
    using Utility;

    /// <summary>
    /// This class implements ComposeDataType.
    /// </summary>
    public class CIPComposeDataType : CIPElement, ICIPComposeDataType
    {
        /// <summary>
        /// The InvalidBufferSize of this compose type,
        /// </summary>
        protected const int InvalidBufferSize = 0;

        /// <summary>
        /// The list of atrribute in this attribute.
        /// </summary>
        private Dictionary<uint, ICIPDataType> itemsList_;

        /// <summary>
        /// The buffer size of this compose type,
        /// </summary>
        protected int buffSize_ = InvalidBufferSize;

        /// <summary>
        /// Initializes a new instance of the composeDataType class.
        /// </summary>
        /// <param name="parent">The parent of the data type.</param>
        public CIPComposeDataType(object parent)
        {
            // Parent must be set before FullName is read. FullName throws if Parent is not an
            // ICIPElement.
            Parent = parent;
            IsComposeType = true;
        }

        /// <summary>
        /// Gets attribute item list of the CIP attribute.
        /// This is composed of the bool of the attribute contains.
        /// </summary>
        protected Dictionary<uint, ICIPDataType> ItemsList
        {
            get
            {
                // The dictionary is created on first access, so ItemsList is never null.
                if (itemsList_ == null)
                {
                    itemsList_ = new Dictionary<uint, ICIPDataType>();
                }

                return itemsList_;
            }
        }

        /// <summary>
        /// Gets or sets the type name.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Gets or sets the default value of the type.
        /// </summary>
        public virtual string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the value of this data type. 
        /// </summary>
        public virtual string Value { get; set; }

        /// <summary>
        /// Gets or sets the type of value.
        /// </summary>
        public Type ValueType { get; set; }

        /// <summary>
        /// Gets the real value of this data type. 
        /// </summary>
        public virtual object RealValue
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is a complex data type. 
        /// </summary>
        public bool IsComposeType { get; set; }

        /// <summary>
        /// Adds an item in items list for the compose type.
        /// </summary>
        /// <param name="index">The index of the item.</param>
        /// <param name="data">The item need to be added.</param>
        public void AddItem(uint index, ICIPDataType data)
        {
            // A new index subscribes to the item's changes. Replacing an existing index neither
            // subscribes the new item nor unsubscribes the old one.
            if (!ItemsList.ContainsKey(index))
            {
                ItemsList.Add(index, data);
                if (data != null)
                {
                    data.ValueChanged -= OnValueChanged;
                    data.ValueChanged += OnValueChanged;
                }
            }
            else
            {
                ItemsList[index] = data;
            }
        }

        /// <summary>
        /// Gets an item in ItemsList by index.
        /// </summary>
        /// <param name="index">The index of the item.<param>
        /// <returns>Return the ICIPDataType with specified index.</returns>
        public virtual ICIPDataType GetItem(uint index)
        {
            if (ItemsList.ContainsKey(index))
            {
                return ItemsList[index];
            }

            return null;
        }

        /// <summary>
        /// Get an item in ItemsList by name.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <returns>Return the ICIPDataType with specified name.</returns>
        public virtual ICIPDataType GetItem(string name)
        {
            // Items that are null or have no name are skipped. When nothing matches, the default
            // pair is returned, so the result is null.
            var item = ItemsList.FirstOrDefault(d => d.Value != null && d.Value.Name != null && d.Value.Name.Equals(name, StringComparison.Ordinal));

            return item.Value;
        }

        /// <summary>
        /// Gets the index of an item in ItemsList.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Return the index of the specified item.</returns>
        public virtual uint GetItemIndex(ICIPDataType item)
        {
            // An item that is not found gets the next free position, Count. For example, with 3
            // items that is 3, which is what a later AddItem would use when keys run from 0.
            if (ItemsList.ContainsValue(item))
            {
                var kv = ItemsList.First(it => it.Value == item);
                return kv.Key;
            }
            else
            {
                // This assumes the keys run from 0 without gaps. Otherwise Count may collide with
                // a key that already exists.
                return (uint)ItemsList.Count;
            }
        }

        /// <summary>
        /// Gets the fullname of the CIP attribute.
        /// It is composed of the fullname of the parent and the type name.
        /// </summary>
        public override string FullName
        {
            get 
            {
                var value = Parent as ICIPElement;
                if (value == null)
                {
                    throw new Exception("The Parent property must be set.");
                }

                var compose = value as ICIPComposeDataType;
                if (compose == null)
                {
                    return value.FullName + "/" + TypeName;
                }
                else
                {
                    // Inside another composite, the item's index is put in front of the type name.
                    // For example, item 2 of type "INT" under "A/B" gives "A/B/2INT".
                    return value.FullName + "/" + compose.GetItemIndex(this) + TypeName;
                }
            }
        }

        /// <summary>
        /// Gets or sets the buffer size needed for this compose type.
        /// </summary>
        public override int BuffSize 
        {
            get
            {
                // Zero means the size was never set, so it is the sum of the item sizes, computed
                // again on every read. A null item would throw here.
                if (buffSize_ == InvalidBufferSize)
                {
                    return ItemsList.Sum(pair => pair.Value.BuffSize);
                }

                return buffSize_;
            }

            set
            {
                buffSize_ = value;
            }
        }

        /// <summary>
        /// Sets the element's value to a specified value.
        /// </summary>
        /// <param name="value">Sets its value with the specified value.</param>
        /// <returns>True is setting the value succeeds, otherwise will return false.</returns>
        public override bool SetValue(string value)
        {
            return false;
        }

        /// <summary>
        /// Gets the element's value.
        /// </summary>
        /// <returns>Return the element's value.</returns>
        public override string GetValue()
        {
            return null;
        }

        /// <summary>
        /// Sets byte array to buffer for this CIP element.
        /// </summary>
        /// <param name="buf">The buffer of CIP element.</param>
        public override void SetBuffer(byte[] buf)
        {
            // Items are laid out in key order, not insertion order. Null items take no bytes.
            var items = ItemsList.OrderBy(pair => pair.Key);
            int index = 0;
            foreach (var pair in items)
            {
                var item = pair.Value;
                if (item != null)
                {
                    // Each item gets the rest of the buffer from its offset and reads only its own
                    // BuffSize bytes. For example, with sizes 2 and 4 the second item starts at
                    // byte 2.
                    item.SetBuffer(buf.Skip(index).ToArray());
                    index += item.BuffSize;
                }
            }
        }

        /// <summary>
        /// Gets bytes array from CIP element.
        /// </summary>
        /// <returns>The bytes array.</returns>
        public override byte[] GetBuffer()
        {
            var buffer = new byte[BuffSize];
            var items = ItemsList.OrderBy(pair => pair.Key);
            int index = 0;
            foreach (var pair in items)
            {
                var item = pair.Value;
                if (item != null)
                {
                    // The item's buffer must be at least item.BuffSize bytes long. The offset
                    // moves forward the same way as in SetBuffer, so a round trip keeps the
                    // layout.
                    Buffer.BlockCopy(item.GetBuffer(), 0, buffer, index, item.BuffSize);
                    index += item.BuffSize;
                }
            }

            // This catches a fixed BuffSize that disagrees with the sum of the items. A larger
            // BuffSize would leave a zero tail, so it throws instead.
            if (BuffSize != index)
            {
                throw new Exception(string.Format("Expect size of buffer is {0} but actual size is {1}", BuffSize, index));
            }

            return buffer;
        }

        /// <summary>
        /// Serializes the composeDataType object data.
        /// </summary>
        /// <param name="info">The serialization output arguement.</param>
        public override void Serialize(System.Runtime.Serialization.SerializationInfo info)
        {
            // A null info is ignored silently instead of throwing.
            if (info == null)
            {
                return;
            }

            // Dictionary order is used here, not key order. That is acceptable only if the items
            // write keys that do not depend on order.
            foreach (var item in ItemsList)
            {
                item.Value.Serialize(info);
            }
        }

        /// <summary>
        /// Deserializes the composeDataType object data.
        /// </summary>
        /// <param name="info">The deserialization input arguement.</param>
        public override void Deserialize(System.Runtime.Serialization.SerializationInfo info)
        {
            if (info == null)
            {
                return;
            }

            foreach (var item in ItemsList)
            {
                item.Value.Deserialize(info);
            }
        }

        /// <summary>
        /// Compares this element to other element whether they are equal.
        /// </summary>
        /// <param name="obj">The other element for compare.</param>
        /// <returns>True for equal, otherwise false.</returns>
        public override bool Compare(ICIPElement obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            CIPComposeDataType rhs = obj as CIPComposeDataType;
            if (rhs != null)
            {
                if (base.Compare(obj))
                {
                    // Items are paired by dictionary enumeration order, not by key. Equal lengths
                    // and pairwise Compare are both required.
                    return this.ItemsList.Values.ToList().SequenceEqual(rhs.ItemsList.Values.ToList(), (src, dest) => src.Compare(dest));
                }

                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets value of the attribute containing.
        /// </summary>
        /// <param name="name">The name of the attribute containing.<param>
        /// <returns>Return the value of the attribute containing.</returns>
        public virtual string GetValue(string name)
        {
            // Unlike GetItem(string), a null item or a null name is not skipped. A null entry in
            // the list throws here.
            var item = ItemsList.FirstOrDefault(d => d.Value.Name == name);
            if (item.Value != null)
            {
                return item.Value.Value;
            }

            return null;
        }

        /// <summary>
        /// Sets value of the attribute containing.
        /// </summary>
        /// <param name="name">The name of the attribute containing.<param>
        /// <param name="value">The value to be set.<param>
        public virtual void SetValue(string name, string value)
        {
            var item = ItemsList.FirstOrDefault(d => d.Value.Name == name);
            if (item.Value != null)
            {
                item.Value.Value = value;
            }
        }

        /// <summary>
        /// Gets value of the attribute containing.
        /// </summary>
        /// <param name="index">The index of the attribute containing, which is indicated by position.<param>
        /// <returns>Return the value of the attribute containing.</returns>
        public virtual string GetValue(uint index)
        {
            if (ItemsList.ContainsKey(index))
            {
                // If an item has its own DataType, that value comes before the item's own Value.
                if (ItemsList[index].DataType != null)
                {
                    return ItemsList[index].DataType.Value;
                }

                return ItemsList[index].Value;
            }

            return null;
        }

        /// <summary>
        /// Sets value of the attribute containing.
        /// </summary>
        /// <param name="index">The index of the attribute containing, which is indicated by position.<param>
        /// <param name="value">The value to be set.<param>
        public virtual void SetValue(uint index, string value)
        {
            if (ItemsList.ContainsKey(index))
            {
                if (ItemsList[index].DataType != null)
                {
                    ItemsList[index].DataType.Value = value;
                    return;
                }

                ItemsList[index].Value = value;
            }
        }

        /// <summary>
        /// The the value of the CIP attribute valid.
        /// </summary>
        /// <returns>Reture the message if the value of the CIP attribute invalid.</returns>
        public string Validate()
        {
            // This always returns null, so no value is ever reported invalid.
            return null;
        }

        /// <summary>
        /// Sets the default value for CIP compose attribute.
        /// </summary>
        public virtual void SetDefaultValue()
        {
            // Each item is reset in turn. A null item throws.
            foreach (var item in ItemsList)
            {
                item.Value.SetDefaultValue();
            }
        }

        /// <summary>
        /// Gets or sets the external validators. 
        /// </summary>
        public string ExternalValidator { get; set; }
    }
}

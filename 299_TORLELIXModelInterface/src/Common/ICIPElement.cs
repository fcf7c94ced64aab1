using System;
using System.Runtime.Serialization;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Shared base for attributes and fields. Values are set and read as strings or as raw bytes.
    /// </summary>
    public interface ICIPElement
    {
        // name of the element
        string Name { get; set;}

        // full name of the element
        string FullName { get; }

        // parent
        object Parent { get; }

        // Data Type used
        ICIPDataType DataType { get; set;}

        //
        // Size of buffer for this variable. This does not include space for string length (1 or 2) for variable.
        // for variable length type such as string, it doesn't mean there's
        // 256 byte in Buffer. it is purely to manage memory util things. 
        //
        int BuffSize { get; set; }

        //
        // Is Read Only
        //
        bool IsReadOnly { get; set; }

        //
        // Input data (data is assumed to be string)
        //
        bool SetValue(string value);
        /// <summary>
        /// Returns the value as a string; SetValue returns false when it rejects the input.
        /// </summary>
        string GetValue();

        //
        // Input raw byte data
        void SetBuffer(byte[] buf);

        //
        // Output raw byte data
        byte[] GetBuffer();

        /// <summary>
        /// Writes to and reads from the serialisation store used to save the project.
        /// </summary>
        void Serialize(SerializationInfo info);
        void Deserialize(SerializationInfo info);

        /// <summary>
        /// Raised after the value changes.
        /// </summary>
        event EventHandler<EventArgs> ValueChanged;
        void OnValueChanged(object sender, EventArgs args);

        /// <summary>
        /// Compares the value with another element; CopyTo copies the value into the destination.
        /// </summary>
        bool Compare(ICIPElement obj);

        void CopyTo(ICIPElement dest);
    }
}

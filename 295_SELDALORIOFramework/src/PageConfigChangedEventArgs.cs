/*
 * Event data for a changed config value on a page: name, type, byte offset and raw bytes. The
 * generic form also carries the typed value and a mask, and builds RawData from the value for
 * Byte, UInt16, UInt32 and UInt64.
 */
namespace SELDALOR.IOFramework
{
    using System;
    public class PageConfigChangedEventArgs : EventArgs
    { 
        public String ConfigItemName { get; private set; }  
        public Type DataType
        {
            get;
            private set;
        }
        public Int32 ByteOffset
        {
            get;
            private set;
        }
        public Object RawData
        {
            get; 
            // The protected setter lets the generic subclass fill RawData after the base
            // constructor has stored null.
            protected set;
        }

        public PageConfigChangedEventArgs(Type type, Int32 byteOffset, Object rawData, String name)
        {
            this.ConfigItemName = name;
            DataType = type; ByteOffset = byteOffset; RawData = rawData;
        }
    }

    /// <summary>
    /// T must be a value type; for any struct other than the four handled below, RawData stays
    /// null.
    /// </summary>
    public class PageConfigChangedEventArgs<T> : PageConfigChangedEventArgs where T : struct
    {
        public T Mask { get; private set; }
        public T ConfigData { get; private set; }
        public PageConfigChangedEventArgs(Int32 byteOffset, T mask, T configData, String name)
            : base(typeof(T), byteOffset, null, name)
        {
            this.Mask = mask; this.ConfigData = configData;
            // DataType is typeof(T), so only one branch runs and the cast to its nullable type
            // always has a value. Mask is stored beside the data and is not applied to RawData.
            if (this.DataType == typeof(Byte))
            {
                Byte[] bytes = new Byte[1];
                Byte? data;
                if ((data = (configData as Byte?)).HasValue)
                {
                    bytes[0] = data.Value;
                }
                this.RawData = bytes;
            }
            else if (this.DataType == typeof(UInt16))
            {
                UInt16? data;
                if ((data = (configData as UInt16?)).HasValue)
                {
                    // BitConverter uses the machine's byte order; on a little-endian machine
                    // 0x1234 becomes bytes 0x34, 0x12.
                    this.RawData = BitConverter.GetBytes(data.Value);
                }
            }
            else if (this.DataType == typeof(UInt32))
            {
                UInt32? data;
                if ((data = (configData as UInt32?)).HasValue)
                {
                    this.RawData = BitConverter.GetBytes(data.Value);
                }
            }
            else if (this.DataType == typeof(UInt64))
            {
                UInt64? data;
                if ((data = (configData as UInt64?)).HasValue)
                {
                    this.RawData = BitConverter.GetBytes(data.Value);
                }
            }
        }
    }
}

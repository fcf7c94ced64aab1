/*
 * Holds seven 32-bit connection counters and converts them to and from a flat byte buffer. Encode
 * packs the counters into a new 28-byte array and stores it in RawData. Decode reads them back
 * from whatever RawData holds. RawData is the state both share: callers read it after Encode or
 * assign it before Decode. Byte order is that of BitConverter, which is the machine's own.
 */
using System;
using System.Linq;
using System.Text;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// Class used to contain CIP stats for IXMS objcet ENIP CIP stats
    /// </summary>
    public class IXMSENIPObjectCIPStats
    {
        /// <summary>
        /// No constructor sets this, so it stays null until Encode runs or a caller assigns
        /// RawData.
        /// </summary>
        private byte[] rawData;
        //CIP stats
        private UInt32 class1TimeoutCount;
        private UInt32 class3TimeoutCount;

        private UInt32 class1FwdOpenCount;
        private UInt32 class3FwdOpenCount;

        private UInt32 class1FwdCloseCount;
        private UInt32 class3FwdCloseCount;

        private UInt32 invalidTagAddress;

        /// <summary>
        /// The setter keeps the caller's array reference, so later changes to that array affect the
        /// next Decode.
        /// </summary>
        public byte[] RawData { get { return rawData; } set { rawData = value; } }
        public UInt32 Class1TimeoutCount { get { return class1TimeoutCount; } set { this.class1TimeoutCount = value; } }
        public UInt32 Class3TimeoutCount { get { return class3TimeoutCount; } set { this.class3TimeoutCount = value; } }
        public UInt32 Class1FwdOpenCount { get { return class1FwdOpenCount; } set { this.class1FwdOpenCount = value; } }
        public UInt32 Class3FwdOpenCount { get { return class3FwdOpenCount; } set { this.class3FwdOpenCount = value; } }
        public UInt32 Class1FwdCloseCount { get { return class1FwdCloseCount; } set { this.class1FwdCloseCount = value; } }
        public UInt32 Class3FwdCloseCount { get { return class3FwdCloseCount; } set { this.class3FwdCloseCount = value; } }
        public UInt32 InvalidTagAddress { get { return invalidTagAddress; } set { this.invalidTagAddress = value; } }
					    
        /// <summary>                    
        /// CTOR                         
        /// </summary>                   
        public IXMSENIPObjectCIPStats()
        {
            // With every counter at zero, Encode on a fresh instance produces 28 zero bytes.
            this.class1TimeoutCount = 0;
            this.class3TimeoutCount = 0;
            this.class1FwdOpenCount = 0;
            this.class3FwdOpenCount = 0;
            this.class1FwdCloseCount = 0;
            this.class3FwdCloseCount = 0;
            this.invalidTagAddress = 0;
        }
        /// <summary>
        /// Encode the rawData array from knowm values.
        /// </summary>
        public void Encode()
        {
            int offset = 0;
            // The 28 bytes hold seven 4-byte counters ending with InvalidTagAddress, the same
            // layout Decode expects.
            int dataLength = 28;

            byte[] raw = new byte[dataLength];

            // Counters go out in field order at 4-byte steps: the timeouts at 0 and 4, the forward
            // opens at 8 and 12, the forward closes at 16 and 20, and InvalidTagAddress at 24. For
            // example, Class1TimeoutCount 5 on a little-endian machine fills bytes 0 to 3 with 05
            // 00 00 00.
            Buffer.BlockCopy(BitConverter.GetBytes(this.class1TimeoutCount), 0, raw, offset, 4);
            offset += 4;

            Buffer.BlockCopy(BitConverter.GetBytes(this.class3TimeoutCount), 0, raw, offset, 4);
            offset += 4;

            Buffer.BlockCopy(BitConverter.GetBytes(this.class1FwdOpenCount), 0, raw, offset, 4);
            offset += 4;

            Buffer.BlockCopy(BitConverter.GetBytes(this.class3FwdOpenCount), 0, raw, offset, 4);
            offset += 4;

            Buffer.BlockCopy(BitConverter.GetBytes(this.class1FwdCloseCount), 0, raw, offset, 4);
            offset += 4;

            Buffer.BlockCopy(BitConverter.GetBytes(this.class3FwdCloseCount), 0, raw, offset, 4);
            offset += 4;

            Buffer.BlockCopy(BitConverter.GetBytes(this.invalidTagAddress), 0, raw, offset, 4);
            offset += 4;

            // A new array replaces the old one, so an array a caller got from an earlier Encode is
            // not updated.
            this.rawData = raw;
        }

        public bool Decode()
        {
            // Decode needs 28 bytes, which is seven 4-byte counters ending with InvalidTagAddress.
            // A shorter buffer fails this check. A null RawData throws here.
            if (this.rawData.Length < 28)
            {
                // On this path every counter keeps its previous value. Bytes past the first 28 are
                // ignored when the check passes.
                return false;
            }

            int offset = 0;

            // These reads must match Encode's order and offsets, or counters land in the wrong
            // properties.
            this.class1TimeoutCount = BitConverter.ToUInt32(rawData, offset);
            offset += 4;
            this.class3TimeoutCount = BitConverter.ToUInt32(rawData, offset);
            offset += 4;
            this.class1FwdOpenCount = BitConverter.ToUInt32(rawData, offset);
            offset += 4;
            this.class3FwdOpenCount = BitConverter.ToUInt32(rawData, offset);
            offset += 4;
            this.class1FwdCloseCount = BitConverter.ToUInt32(rawData, offset);
            offset += 4;
            this.class3FwdCloseCount = BitConverter.ToUInt32(rawData, offset);
            offset += 4;
            this.invalidTagAddress = BitConverter.ToUInt32(rawData, offset);
            offset += 4;

            return true;
        }
    }
}

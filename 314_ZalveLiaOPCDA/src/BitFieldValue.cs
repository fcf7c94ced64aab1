using System;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Holds one integer value as its byte array so single bits can be read or set by position; bit
    /// 0 is the lowest bit of the value.
    /// </summary>
    internal class BitFieldValue
    {
        /*
         * In order to ensure the bit field value deals with bit position consistently, the varValue field  
         * Will be based on a Big RC. This means that BitField values of bytes and signed bytes will map to a 
         * 16 bit value instead. 
         * */
        private byte[] varValue;

        public byte ValueByte
        {
            // Reads two bytes as a char and truncates to its low byte, so the extra high byte from
            // the widened storage is dropped.
            get { return ((byte)BitConverter.ToChar(varValue, 0)); }
            // Stored widened to 16 bits to match the constructors; a negative sbyte therefore
            // fills the high byte with ones.
            set { varValue = BitConverter.GetBytes(((short)value)); }
        }

        public sbyte ValueSbyte
        {
            get { return ((sbyte)BitConverter.ToChar(varValue, 0)); }
            set { varValue = BitConverter.GetBytes(((short)value)); }
        }

        public Int16 ValueInt16
        {
            get { return BitConverter.ToInt16(varValue, 0); }
            set { varValue = BitConverter.GetBytes(value); }
        }

        public UInt16 ValueUInt16
        {
            get { return BitConverter.ToUInt16(varValue, 0); }
            set { varValue = BitConverter.GetBytes(value); }
        }

        public Int32 ValueInt32
        {
            get { return BitConverter.ToInt32(varValue, 0); }
            set { varValue = BitConverter.GetBytes(value); }
        }

        public UInt32 ValueUInt32
        {
            get { return BitConverter.ToUInt32(varValue, 0); }
            set { varValue = BitConverter.GetBytes(value); }
        }

        public Int64 ValueInt64
        {
            get { return BitConverter.ToInt64(varValue, 0); }
            set { varValue = BitConverter.GetBytes(value); }
        }

        public UInt64 ValueUInt64
        {
            get { return BitConverter.ToUInt64(varValue, 0); }
            set { varValue = BitConverter.GetBytes(value); }
        }

        public BitFieldValue(byte theValue)
        {
            // Widened to short so byte and sbyte values always occupy two bytes, as the field
            // comment describes.
            varValue = BitConverter.GetBytes((short)theValue);
        }

        public BitFieldValue(sbyte theValue)
        {
            varValue = BitConverter.GetBytes((short)theValue);
        }

        public BitFieldValue(short theValue)
        {
            varValue = BitConverter.GetBytes(theValue);
        }

        public BitFieldValue(ushort theValue)
        {
            varValue = BitConverter.GetBytes(theValue);
        }

        public BitFieldValue(int theValue)
        {
            varValue = BitConverter.GetBytes(theValue);
        }

        public BitFieldValue(uint theValue)
        {
            varValue = BitConverter.GetBytes(theValue);
        }

        public BitFieldValue(long theValue)
        {
            varValue = BitConverter.GetBytes(theValue);
        }

        public BitFieldValue(ulong theValue)
        {
            varValue = BitConverter.GetBytes(theValue);
        }

        public bool ReadBit(byte theBitPosition)
        {
            bool returnValue = false;
            byte bitValue;

            /*
             * Work out the entry & bit to be read in the value 's byte array. e.g. For bitPositon 10
             * The parallel byte wll be [1] and the bit 2.
             * */
            byte parallelByte = (byte)(theBitPosition / 8);
            byte parallelBit = (byte)(theBitPosition % 8);

            // Single-bit mask within the selected byte, e.g. bit 2 gives 0x04.
            bitValue = (byte)(1 << parallelBit);

            // Positions beyond the stored width read as false rather than throwing, e.g. bit 20 of
            // a 16-bit value.
            if (parallelByte < varValue.Length)
            {
                returnValue = ((varValue[parallelByte] & bitValue) != 0);
            }

            return returnValue;
        }

        public void WriteBit(byte theBitPosition, bool theBitValue)
        {
            byte bitValue;
            byte bitMask;

            /*
             * Work out the entry & bit to be read in the value 's byte array. e.g. For bitPositon 10
             * The parallel byte wll be [1] and the bit 2.
             * */
            byte parallelByte = (byte)(theBitPosition / 8);
            byte parallelBit = (byte)(theBitPosition % 8);

            bitValue = (byte)(1 << parallelBit);

            // Writes beyond the stored width are silently ignored, leaving the value unchanged.
            if (parallelByte < varValue.Length)
            {
                /*If were writing a 0 to the bit the bit value mask will have a different pattern...*/
                if (theBitValue == false)
                {
                    // Inverting the single-bit mask keeps every other bit, e.g. ~0x04 gives 0xFB.
                    bitMask = (byte)(~bitValue);
                    varValue[parallelByte] &= (byte)(bitMask);
                }
                else
                {
                    varValue[parallelByte] |= bitValue;
                }
            }
        }
    }
}

using System;
using System.Collections.Specialized;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Utilities for CIP data type.
    /// </summary>
    public static class CIPUtil
    {
        // This is the CIP requirement. EPath data block need use padded type.
        private const int EPathDataBlockMaxSize = 12;

        /// <summary>
        /// Get CIP Object's Value by data type such as UDINT.
        /// </summary>
        /// <typeparam name="T">Such as UDINT,DINT,INT and so on.</typeparam>
        /// <param name="obj">The ConfigObject.</param>
        /// <param name="fullname">The full name.</param>
        public static T GetCIPObjectValue<T>(IConfigObject obj, string fullname)
        {
            // A null object or a blank name is rejected before the lookup. A name that resolves to
            // nothing throws a plain Exception instead.
            if (obj == null || String.IsNullOrWhiteSpace(fullname))
                throw new ArgumentException("The argument isn't valid.");

            var type = obj.GetCIPDataType(fullname);

            if (type == null)
                throw new Exception("Can't find the CIP data type by provided fullname.");

            // RealValue must be convertible to T. A value outside T's range, such as 300 into
            // byte, throws OverflowException.
            return (T)Convert.ChangeType(type.RealValue, typeof(T));
        }

        /// <summary>
        /// Set CIP object's value by data type such as UDINT.
        /// Attribute: Settable and Modifiable must be set to true.
        /// </summary>
        /// <typeparam name="T">Such as UDINT,DINT,INT and so on.</typeparam>
        /// <param name="obj">The ConfigObject.</param>
        /// <param name="fullname">The full name.</param>
        /// <param name="value">The value that will be set.</param>
        /// <returns>If you set vale successfully,return ture,or return false.</returns>
        public static bool SetCIPObjectValue(IConfigObject obj, string fullname, object value)
        {
            if (obj == null || value == null || String.IsNullOrWhiteSpace(fullname))
                throw new ArgumentException("The argument isn't valid.");

            var type = obj.GetCIPDataType(fullname);

            if (type == null)
                throw new Exception("Can't find the CIP data type by provided fullname.");

            // The value is passed as its ToString() text, so its textual form decides whether
            // SetValue accepts it. A false result comes from SetValue, not from a throw here.
            return type.SetValue(value.ToString());
        }

        /// <summary>
        /// Get CIPTypeInfo by parsing EPath data block.
        /// Notice: Only parse Pad-Type.
        /// </summary>
        /// <param name="dataBlock">EPath data block.</param>
        /// <param name="ePathType">The EPath data block type.</param>
        /// <returns>CIPTypeInfo</returns>
        public static CIPTypeInfo GetCIPTypeInfoByEPathDataBlock(byte[] dataBlock, EPathType ePathType)
        {
            var typeInfo = new CIPTypeInfo();

            if (ePathType == EPathType.Padded)
            {
                // Accepts 1 to 11 bytes. Null, empty, or 12 bytes and more throw.
                if (dataBlock != null && dataBlock.Length > 0 && dataBlock.Length < EPathDataBlockMaxSize)
                {
                    int index = 0;

                    // Each call moves index past one segment. Example: {0x20, 0x06, 0x24, 0x01}
                    // sets ClassCode 6, then InstanceId 1, and ends with index 4. A repeated
                    // logical type overwrites the earlier value, and a property never seen stays
                    // 0.
                    while (index < dataBlock.Length)
                    {
                        SetCIPTypeInfoPropByEPathDataBlock(typeInfo, dataBlock, ref index);
                    }
                }
                else
                {
                    throw new Exception("Not correct DataBlock data.");
                }
            }
            else
            {
                throw new NotSupportedException("Only supported padded type.");
            }

            return typeInfo;
        }

        /// <summary>
        /// Set CIP type info's value by EPath data block.
        /// </summary>
        /// <param name="info">CIP type info.</param>
        /// <param name="dataBlock">EPath data block.</param>
        /// <param name="index">EPath data block index.</param>
        private static void SetCIPTypeInfoPropByEPathDataBlock(CIPTypeInfo info, byte[] dataBlock, ref int index)
        {
            // First byte is indentifier EPath data block, used to judge logical type or not, Logical type of EPath data block use 1 identifier.  
            var format = BitVector32.CreateSection(3);
            // The segment byte is read from bit 0: format in bits 0-1, logical type in bits 2-4,
            // segment type in bits 5-7. For example, 0x24 gives segment 1, type 1, format 0.
            var type = BitVector32.CreateSection(7, format);
            var segment = BitVector32.CreateSection(7, type);

            BitVector32 vector = new BitVector32(dataBlock[index]);
            // Segment type 1 (bytes 0x20 to 0x3F) is a logical segment. Any other segment sets
            // index to the block length, which ends the loop and ignores the rest of the block.
            if (vector[segment] == 1) // Logical type
            {
                // The logical values that follow the segment type are encoded in certain formats. (Please refer cip link spec)
                // According to formats to get the next values and Skip length required.
                var value = GetPaddedLogicalValueByFormat(dataBlock, vector[format], ref index);

                switch (vector[type])
                {
                    case 0: // Class => type 00
                        info.ClassCode = value;
                        break;

                    case 1: // InstanceId => type 01
                        info.InstanceId = value;
                        break;

                    default:
                        throw new NotSupportedException("Not supported logical type parser.");
                }
            }
            else
            {
                // Now, we only need the class code and instanceID. SegmentType 100 Network Segment 101 Symbolic Segment.
                // So, if the dataBlock data isn't padded logical type, stop parsing.
                index = dataBlock.Length;
            }
        }

        /// <summary>
        /// Get logical value from EPath data block by format.
        /// </summary>
        /// <param name="dataBlock">EPath data block.</param>
        /// <param name="format">Logical format type.</param>
        /// <param name="index">Current dataBlock index.</param>
        /// <returns></returns>
        private static ushort GetPaddedLogicalValueByFormat(byte[] dataBlock, int format, ref int index)
        {
            ushort value = 0;

            // A block that ends right after a segment byte throws IndexOutOfRangeException.
            // Array.Copy throws ArgumentException when the value runs past the end.
            switch (format)
            {
                // 8-bit format: the value is the byte right after the segment byte, two bytes in
                // all.
                case 0:
                    value = dataBlock[index + 1];
                    index += 2;
                    break;

                // 16-bit format: a pad byte follows the segment byte, then the word, four bytes in
                // all. BitConverter uses host byte order, which matches CIP's little-endian order
                // on little-endian machines.
                case 1:
                    var wordByte = new byte[2];
                    Array.Copy(dataBlock, index + 2, wordByte, 0, 2);
                    value = BitConverter.ToUInt16(wordByte, 0);
                    index += 4;
                    break;

                case 2:
                    var dWordBye = new byte[4];
                    Array.Copy(dataBlock, index + 2, dWordBye, 0, 4);
                    value = BitConverter.ToUInt16(dWordBye, 0);
                    index += 6;
                    break;

                // Format 3 is not handled and throws.
                default:
                    throw new NotSupportedException("Not supported logical format parser");
            }

            return value;
        }
    }
}

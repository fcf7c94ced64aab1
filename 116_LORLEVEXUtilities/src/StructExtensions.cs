using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Struct/array/Enum to Byte Converter Class.
    /// </summary>
    public static class StructExtensions
    {
        /// <summary>
        /// Convert a struct of specified type to a byte array.
        /// </summary>
        /// <typeparam name="T">The type of the struct.</typeparam>
        /// <param name="structure">The structure to convert to bytes.</param>
        /// <returns>A byte array representing the struct of specified type.</returns>
        public static byte[] GetBytes<T>(this T structure)
            where T : struct
        {
            byte[] rawData = null;

            // Check if the struct is actually an Enum.
            if (typeof(T).IsEnum)
            {
                // Get the underlying type of the enum and call the appropriate
                // GetBytes function.
                // http://msdn.microsoft.com/en-us/library/sbbt4032.aspx
                var enumType = Enum.GetUnderlyingType(typeof (T));
                // Each branch converts to the underlying integer type and recurses, so the
                // marshaling path below gets a primitive instead of the enum. The signedness check
                // matters: converting a byte 200 to sbyte, or an sbyte -1 to byte, throws
                // OverflowException.
                switch (Marshal.SizeOf(enumType))
                {
                    case 1:
                        if (enumType == typeof(sbyte))
                        {
                            return GetBytes<sbyte>(Convert.ToSByte(structure, CultureInfo.InvariantCulture));
                        }
                        return GetBytes<byte>(Convert.ToByte(structure, CultureInfo.InvariantCulture));
                    case 2:
                        if (enumType == typeof (short))
                        {
                            return GetBytes<short>(Convert.ToInt16(structure, CultureInfo.InvariantCulture));
                        }
                        return GetBytes<ushort>(Convert.ToUInt16(structure, CultureInfo.InvariantCulture));
                    case 4:
                        if (enumType == typeof (int))
                        {
                            return GetBytes<int>(Convert.ToInt32(structure, CultureInfo.InvariantCulture));
                        }
                        return GetBytes<uint>(Convert.ToUInt32(structure, CultureInfo.InvariantCulture));
                    case 8:
                        if (enumType == typeof (long))
                        {
                            return GetBytes<long>(Convert.ToInt64(structure, CultureInfo.InvariantCulture));
                        }
                        return GetBytes<ulong>(Convert.ToUInt64(structure, CultureInfo.InvariantCulture));
                    default:
                        // Reached only for underlying sizes other than 1, 2, 4 or 8.
                        throw new ArgumentException("unknown Enum type: " + enumType);
                }
            }

            // Allocate space for the struct size.
            rawData = new byte[Marshal.SizeOf(structure)];

            // Get a pinnable GCHandle for the array, which is actually just a pointer to a managed object.
            GCHandle handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);
            // Free runs even when marshaling throws; otherwise the array would stay pinned.
            try
            {
                // Copy the data from the struct to the array.
                // This converts the struct to a byte array.
                Marshal.StructureToPtr(structure, handle.AddrOfPinnedObject(),false);
            }
            finally
            {
                // Since we initialized the GCHandle with Pinned, we should free the object.
                handle.Free();
            }
            return rawData;
        }

        /// <summary>
        /// Overload to the BinaryWriter class, that will use reflection to get the bytes from
        /// types of struct and write them to a stream.  A type is a struct if it has the
        /// System.Runtime.InteropServices.StructLayoutAttribute.
        /// </summary>
        /// <typeparam name="T">The type of the struct being written.</typeparam>
        /// <param name="writer">The BinaryWriter.</param>
        /// <param name="structToWrite">The struct being written.</param>
        public static void Write<T>(this BinaryWriter writer, T structToWrite)
            where T : struct
        {
            var bytes = GetBytes(structToWrite);
            writer.Write(bytes);
        }

        /// <summary>
        /// Overload to the BinaryReader class, that will use reflection to read a stream of bytes
        /// and convert them to a struct of specified type.  A type is a struct
        /// if it has the System.Runtime.InteropServices.StructLayoutAttribute.
        /// </summary>
        /// <typeparam name="T">The type of the struct being read.</typeparam>
        /// <param name="reader">The BinaryReader.</param>
        /// <returns>The struct.</returns>
        public static T ReadStruct<T>(this BinaryReader reader)
            where T: struct
        {
            // This is the marshaled size, which can differ from the managed size, and matches what
            // GetBytes writes.
            var count = Marshal.SizeOf(typeof(T));
            var bytes = reader.ReadBytes(count);
            if (bytes.Length < count)
            {
                throw new EndOfStreamException();
            }
            return GetStruct<T>(bytes);
        }

        /// <summary>
        /// Read a struct from an array of bytes.
        /// </summary>
        /// <typeparam name="T">The type of struct to read.</typeparam>
        /// <param name="data">The array of bytes to read.</param>
        /// <returns>The object of specified type.</returns>
        public static T GetStruct<T>(byte[] data)
            where T : struct
        {
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                // Copy the data in the array to the struct.
                // This converts the byte array back to a struct.
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// Read a struct from a byte array at a specified index.
        /// </summary>
        /// <typeparam name="T">The type of struct to read.</typeparam>
        /// <param name="data">The array of bytes that contian the data to be read.</param>
        /// <param name="index">The index in the byte array where the struct's data will be read from.</param>
        /// <returns>The object of specified type read from the array.</returns>
        public static T GetStruct<T>(byte[] data, int index)
            where T : struct
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                // index is a byte offset; the caller must keep index + Marshal.SizeOf(typeof(T))
                // within data.
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + index, typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        //Since Enum lacks any bitwise compare functions, we have to do some type-fu.
        public static bool HasAnyFlag(this Enum value, Enum flags)
        {
            // Make sure this is the same type of flags (or at least a subclass...)
            if (!value.GetType().IsEquivalentTo(flags.GetType()))
            {
                throw new ArgumentException("value type doesn't match flag type");
            }
            ulong flag = Convert.ToUInt64(value, CultureInfo.InvariantCulture);
            ulong testFlags = Convert.ToUInt64(flags, CultureInfo.InvariantCulture);
            // True when value and flags share at least one bit, so flags of 0 always gives false.
            // Example: 3 & 2 = 2, which is true. Both values are read as UInt64, so a negative
            // value of a signed enum throws OverflowException.
            return ((flag & testFlags) > 0);
        }

        private static Dictionary<FieldInfo, string> s_memberStrings = new Dictionary<FieldInfo, string>();
        public static string ToLocalString(this Enum value)
        {
            Guard.ArgumentNotNull(value, "value");
            var info = value.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            var ivalue = ToRawUInt64(value);
            foreach (var i in info)
            {
                // The first field with an equal value wins, so aliases share its text.
                if (ToRawUInt64(i.GetRawConstantValue()) == ivalue)
                {
                    return GetDescription(i,value);
                }
            }
            // A value that matches no single member, such as a combination of flags, gives an
            // empty string.
            return string.Empty;
        }

        private static ulong ToRawUInt64(object v)
        {
            var c = (IConvertible)v;
            switch (c.GetTypeCode())
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return unchecked((ulong)c.ToInt64(null));
                default:
                    return c.ToUInt64(null);
            }
        }

        private static string GetDescription(FieldInfo info, Enum value)
        {
            // The cache is static and shared by all callers, so every read and write happens under
            // this lock.
            lock (s_memberStrings)
            {
                string descriptionString;
                if (!s_memberStrings.TryGetValue(info, out descriptionString))
                {
                    var attrib = Attribute.GetCustomAttribute(info, typeof (DisplayNameAttribute)) as DisplayNameAttribute;
                    if (attrib != null)
                    {
                        descriptionString = attrib.DisplayName;
                    }
                    else
                    {
                        // Without a DisplayNameAttribute, the enum's ToString text is used.
                        descriptionString = value.ToString();
                    }
                    // Cached per field, so reflection runs only once per member.
                    s_memberStrings[info] = descriptionString;
                }
                return descriptionString;
            }
        }
    }

    /// <summary>
    /// 32-bit Cyclic Redundancy Checksum implementation
    /// </summary>
    public static class IntHashAlgorithm
    {
        /// <summary>
        /// Lazily expands each int into its 4 bytes, so an int sequence hashes as the CRC of those
        /// bytes.
        /// </summary>
        private class IntToByteEnum : IEnumerable<byte>
        {
            private IEnumerable<int> m_source;

            public IntToByteEnum(IEnumerable<int> source)
            {
                m_source = source;
            }

            public IEnumerator<byte> GetEnumerator()
            {
                foreach (var i in m_source)
                {
                    // BitConverter uses machine byte order, so int 1 becomes 01 00 00 00 on
                    // little-endian hardware. Hashes of int sequences therefore depend on byte
                    // order.
                    foreach (var b in BitConverter.GetBytes(i))
                    {
                        yield return b;
                    }
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        // CRC specs
        private const int s_PolynomialWidth = 32; // Polynomial width
        private const int s_Polynomial = 0x04C11DB7; // Polynomial
        private static int[] s_crcTable;

        /// <summary>
        /// Builds the reflected CRC-32 table for 0x04C11DB7. Each index is bit-reversed, run
        /// through 8 MSB-first polynomial steps, and the 32-bit result is reversed back. Combined
        /// with the start and output XOR below, this is the common CRC-32, so the ASCII bytes
        /// "123456789" hash to 0xCBF43926.
        /// </summary>
        static IntHashAlgorithm()
        {
            s_crcTable = new int[256];
            int top;
            // 1 << 31 is int.MinValue, so the test below checks the sign bit.
            var highBit = BitMask(31);
            for (var dividend = 0; dividend < s_crcTable.Length; dividend++)
            {
                var remainder = dividend;
                remainder = Reflect(remainder,8);

                top = remainder << 24;
                for (var bit = 0; bit < 8; bit++)
                {
                    if ((top & highBit) != 0)
                    {
                        top = (top << 1) ^ s_Polynomial;
                    }
                    else
                    {
                        top = top << 1;
                    }
                }
                top = Reflect(top, s_PolynomialWidth);
                s_crcTable[dividend] = top & MakeMask(s_PolynomialWidth);
            }
        }

        public const int DefaultInitValue = 0;
        private const bool s_ReflectInput = true;
        private const uint s_XorToOutput = 0xffffffff;

        public static int GetHashCode(params object[] data)
        {
            return GetNextSequenceHash(DefaultInitValue, data);
        }
        public static int GetHashCode(params int[] data)
        {
            return GetNextSequenceHash(DefaultInitValue, data);
        }
        public static int GetHashCode(params byte[] data)
        {
            return GetNextSequenceHash(DefaultInitValue, data);
        }

        public static int GetNextHashCode(this int initValue, params object[] data)
        {
            return GetNextSequenceHash(initValue, data);
        }
        public static int GetNextHashCode(int initValue, params int[] data)
        {
            return GetNextSequenceHash(initValue, data);
        }
        public static int GetNextHashCode(int initValue, params byte[] data)
        {
            return GetNextSequenceHash(initValue, data);
        }

        public static int GetDictionaryHash<TKey, TData>(this IEnumerable<KeyValuePair<TKey, TData>> data)
            where TKey : IComparable
        {
            if (data.IsNull())
            {
                return 0;
            }
            // Sorting by key makes the hash independent of enumeration order; equal keys keep
            // their input order. Key and value go through the object overload, each via its own
            // GetHashCode.
            return data.OrderBy(kvp => kvp.Key).
                GetSequenceHash(kvp => IntHashAlgorithm.GetHashCode(kvp.Key, kvp.Value));
        }

        public static int GetDictionaryHash<TKey, TData>(this IEnumerable<KeyValuePair<TKey, TData>> data, Func<TData, int> valueHashFunc)
            where TKey : IComparable
        {
            if (data.IsNull())
            {
                return 0;
            }
            return data.OrderBy(kvp => kvp.Key).
                GetSequenceHash(kvp => IntHashAlgorithm.GetHashCode(kvp.Key.GetHashCode(), valueHashFunc(kvp.Value)));
        }

        public static int GetSetHash<T>(this ISet<T> data)
            where T : IComparable<T>
        {
            if (data.IsNull())
            {
                return 0;
            }
            var l = new List<T>(data);
            // Sorts a copy, so the set's enumeration order does not matter and the set itself is
            // left untouched.
            l.Sort();
            return l.GetSequenceHash();
        }
        /// <summary>
        /// Get the CRC-32 hash of the list of hashes
        /// </summary>
        /// <param name="data">The enumeration of hashes</param>
        /// <returns></returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static int GetSequenceHash<T>(this IEnumerable<T> data)
        {
            return GetNextSequenceHash(DefaultInitValue, data);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static int GetSequenceHash<T>(this IEnumerable<T> data, Func<T, int> getItemHash)
        {
            return GetNextSequenceHash(DefaultInitValue, data, getItemHash);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static int GetSequenceHash(this IEnumerable<int> data)
        {
            return GetNextSequenceHash(DefaultInitValue, data);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static int GetSequenceHash(this IEnumerable<byte> data)
        {
            return GetNextSequenceHash(DefaultInitValue, data);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static int GetNextSequenceHash<T>(this int initValue, IEnumerable<T> data)
        {
            // Each item adds its GetHashCode as 4 bytes, and null adds 0, so a null and an item
            // hashing to 0 give the same result. The hash is only as stable as the item hashes.
            // When T is byte only generically, each byte is widened to 4 bytes this way rather
            // than hashed directly.
            return GetNextSequenceHash(initValue, data, o => (!ReferenceEquals(o, null))? o.GetHashCode(): 0);
        }
        public static int GetNextSequenceHash<T>(this int initValue, IEnumerable<T> data, Func<T, int> getItemHash)
        {
            if (data.IsNull())
            {
                return initValue;
            }
            return GetNextSequenceHash(initValue, data.Select(getItemHash));
        }
        public static int GetNextSequenceHash(this int initValue, IEnumerable<int> data)
        {
            if (data.IsNull())
            {
                return initValue;
            }
            return GetNextSequenceHash(initValue, new IntToByteEnum(data));
        }
        /// <summary>
        /// Get the CRC-32 hash of the sequence of bytes.
        /// </summary>
        /// <param name="data">The enumeration of bytes</param>
        /// <returns></returns>
        public static int GetNextSequenceHash(this int initValue, IEnumerable<byte> data)
        {
            if (data.IsNull())
            {
                return initValue;
            }
            // The start value and the result are both XORed with 0xFFFFFFFF, so passing an earlier
            // result as initValue continues the same CRC. GetNextSequenceHash(GetHashCode(a), b)
            // equals the hash of a followed by b. With the default 0 the register starts at
            // 0xFFFFFFFF, and an empty sequence gives 0.
            var crc = (uint)(initValue ^ s_XorToOutput);
            foreach (var b in data)
            {
                // The low byte of crc XOR the input byte picks the table entry, and the other 24
                // bits shift down. The int ^ uint is evaluated as long, and the cast keeps the low
                // 32 bits.
                crc = (uint)(s_crcTable[(crc ^ b) & 0xFF] ^ ((crc >> 8) & 0x00FFFFFF));
            }
            return (int)crc ^ unchecked((int)s_XorToOutput);
        }
        #region Utilities
        private static int BitMask(int x) // counting bits starting from 0
        {
            return 1 << x;
        }

        /// <summary>
        /// Reverses the low bitsToReflect bits and leaves higher bits as they are; Reflect(1, 8) is
        /// 128. Bits are read from the copy in value, so bits already written are never read back.
        /// </summary>
        private static int Reflect(int bitPatternToReflect, int bitsToReflect)
        {
            var value = bitPatternToReflect;
            for (var i = 0; i < bitsToReflect; i++)
            {
                if ((value & 1) != 0)
                {
                    bitPatternToReflect |= BitMask(bitsToReflect - 1 - i);
                }
                else
                {
                    bitPatternToReflect &= ~BitMask(bitsToReflect - 1 - i);
                }
                value = value >> 1;
            }
            return bitPatternToReflect;
        }

        private static int MakeMask(int maskBits)
        {
            // Computed in long so that 32 bits works: ((2^31 - 1) << 1) | 1 is 0xFFFFFFFF, which
            // is -1 as int. On int, 1 << 32 would shift by 0.
            return (int)(((1L << (maskBits - 1)) - 1L) << 1 | 1L);
        }
        #endregion
    }
}

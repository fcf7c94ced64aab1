using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Reads and writes the multi-byte fields of the controller protocols (ETCP, CIP, RSI) and of
    /// the target files on a little-endian host: the callers take these methods only when
    /// BitConverter.IsLittleEndian, and the plain BinaryReader/BinaryWriter calls otherwise. The
    /// bytes travel most significant first (network order), so each value is byte-swapped from the
    /// host order: 300 as a UInt32 goes out as 00 00 01 2C.
    /// </summary>
    internal static class BinaryStreamExtension
    {
        public static ushort ReadLittleEndianUInt16(this BinaryReader br)
        {
            return (ushort)ReadSwapped(br, 2);
        }

        public static short ReadLittleEndianInt16(this BinaryReader br)
        {
            return (short)ReadSwapped(br, 2);
        }

        public static uint ReadLittleEndianUInt32(this BinaryReader br)
        {
            return (uint)ReadSwapped(br, 4);
        }

        public static int ReadLittleEndianInt32(this BinaryReader br)
        {
            return (int)ReadSwapped(br, 4);
        }

        public static ulong ReadLittleEndianUInt64(this BinaryReader br)
        {
            return ReadSwapped(br, 8);
        }

        public static long ReadLittleEndianInt64(this BinaryReader br)
        {
            return (long)ReadSwapped(br, 8);
        }

        public static float ReadLittleEndianFloat(this BinaryReader br)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes((uint)ReadSwapped(br, 4)), 0);
        }

        public static double ReadLittleEndianDouble(this BinaryReader br)
        {
            return BitConverter.Int64BitsToDouble((long)ReadSwapped(br, 8));
        }

        public static void WriteLittleEndianUInt16(this BinaryWriter bw, ushort value)
        {
            WriteSwapped(bw, value, 2);
        }

        public static void WriteLittleEndianInt16(this BinaryWriter bw, short value)
        {
            WriteSwapped(bw, (ushort)value, 2);
        }

        public static void WriteLittleEndianUInt32(this BinaryWriter bw, uint value)
        {
            WriteSwapped(bw, value, 4);
        }

        public static void WriteLittleEndianInt32(this BinaryWriter bw, int value)
        {
            WriteSwapped(bw, (uint)value, 4);
        }

        public static void WriteLittleEndianUInt64(this BinaryWriter bw, ulong value)
        {
            WriteSwapped(bw, value, 8);
        }

        public static void WriteLittleEndianInt64(this BinaryWriter bw, long value)
        {
            WriteSwapped(bw, (ulong)value, 8);
        }

        public static void WriteLittleEndianFloat(this BinaryWriter bw, float value)
        {
            WriteSwapped(bw, BitConverter.ToUInt32(BitConverter.GetBytes(value), 0), 4);
        }

        public static void WriteLittleEndianDouble(this BinaryWriter bw, double value)
        {
            WriteSwapped(bw, (ulong)BitConverter.DoubleToInt64Bits(value), 8);
        }

        private static ulong ReadSwapped(BinaryReader br, int size)
        {
            byte[] bytes = br.ReadBytes(size);
            if (bytes.Length < size)
            {
                throw new EndOfStreamException();
            }
            ulong value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | bytes[i];
            }
            return value;
        }

        private static void WriteSwapped(BinaryWriter bw, ulong value, int size)
        {
            byte[] bytes = new byte[size];
            for (int i = size - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            bw.Write(bytes);
        }
    }
}

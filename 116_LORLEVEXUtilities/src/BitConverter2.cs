using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
	/// <summary>
	/// helper class for converting IEnumerable of byte to various types
	/// </summary>
	public static class BitConverter2
	{
		/// <summary>
		/// Returns a Boolean value converted from one byte at a specified position
		/// </summary>
		/// <param name="value"></param>
		/// <param name="startIndex"></param>
		/// <returns></returns>
		public static bool ToBoolean(IList<byte> value, int startIndex)
		{
			// Copies just the needed bytes to an array at offset 0 so System.BitConverter can read
			// from any list; byte order follows the platform.
			return System.BitConverter.ToBoolean(value.ToArray(startIndex, 1), 0);
		}
		/// <summary>
		/// Same conversion for read-only lists.
		/// </summary>
		public static bool ToBooleanReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToBoolean(value.ToArrayReadOnly(startIndex, 1), 0);
		}

		/// <summary>
		/// Returns a Unicode character converted from two bytes at a specified position.
		/// </summary>
		public static char ToChar(IList<byte> value, int startIndex)
		{
			// Reads 2 bytes starting at startIndex.
			return System.BitConverter.ToChar(value.ToArray(startIndex, 2), 0);
		}
		public static char ToCharReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToChar(value.ToArrayReadOnly(startIndex, 2), 0);
		}

		/// <summary>
		/// Returns a Float value converted from four bytes at a specified position
		/// </summary>
		public static float ToSingle(IList<byte> value, int startIndex)
		{
			// Reads 4 bytes starting at startIndex.
			return System.BitConverter.ToSingle(value.ToArray(startIndex, 4), 0);
		}
		public static float ToSingleReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToSingle(value.ToArrayReadOnly(startIndex, 4), 0);
		}
		/// <summary>
		/// Returns a double-precision floating point number converted from eight bytes at a specified position.
		/// </summary>
		public static double ToDouble(IList<byte> value, int startIndex)
		{
			// Reads 8 bytes starting at startIndex.
			return System.BitConverter.ToDouble(value.ToArray(startIndex, 8), 0);
		}
		public static double ToDoubleReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToDouble(value.ToArrayReadOnly(startIndex, 8), 0);
		}

		/// <summary>
		/// Returns a 16-bit signed integer converted from two bytes at a specified position.
		/// </summary>
		public static short ToInt16(IList<byte> value, int startIndex)
		{
			// Reads 2 bytes; for example on a little-endian machine bytes 0x01, 0x02 give 0x0201 =
			// 513.
			return System.BitConverter.ToInt16(value.ToArray(startIndex, 2), 0);
		}
		public static short ToInt16ReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToInt16(value.ToArrayReadOnly(startIndex, 2), 0);
		}

		/// <summary>
		/// Returns a 32-bit signed integer converted from four bytes at a specified position.
		/// </summary>
		public static int ToInt32(IList<byte> value, int startIndex)
		{
			// Reads 4 bytes; range checks depend on the ToArray helpers.
			return System.BitConverter.ToInt32(value.ToArray(startIndex, 4), 0);
		}
		public static int ToInt32ReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToInt32(value.ToArrayReadOnly(startIndex, 4), 0);
		}

		/// <summary>
		/// Returns a 64-bit signed integer converted from eight bytes at a specified position.
		/// </summary>
		public static long ToInt64(IList<byte> value, int startIndex)
		{
			// Reads 8 bytes starting at startIndex.
			return System.BitConverter.ToInt64(value.ToArray(startIndex, 8), 0);
		}
		public static long ToInt64ReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToInt64(value.ToArrayReadOnly(startIndex, 8), 0);
		}

		/// <summary>
		/// Returns a 16-bit unsigned integer converted from two bytes at a specified position.
		/// </summary>
		public static ushort ToUInt16(IList<byte> value, int startIndex)
		{
			// Reads 2 bytes as unsigned, so 0xFF, 0xFF gives 65535 rather than -1.
			return System.BitConverter.ToUInt16(value.ToArray(startIndex, 2), 0);
		}
		public static ushort ToUInt16ReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToUInt16(value.ToArrayReadOnly(startIndex, 2), 0);
		}

		/// <summary>
		/// Returns a 32-bit unsigned integer converted from four bytes at a specified position.
		/// </summary>
		public static uint ToUInt32(IList<byte> value, int startIndex)
		{
			// Reads 4 bytes as unsigned.
			return System.BitConverter.ToUInt32(value.ToArray(startIndex, 4), 0);
		}
		public static uint ToUInt32ReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToUInt32(value.ToArrayReadOnly(startIndex, 4), 0);
		}

		/// <summary>
		/// Returns a 64-bit unsigned integer converted from eight bytes at a specified position.
		/// </summary>
		public static ulong ToUInt64(IList<byte> value, int startIndex)
		{
			// Reads 8 bytes as unsigned.
			return System.BitConverter.ToUInt64(value.ToArray(startIndex, 8), 0);
		}
		public static ulong ToUInt64ReadOnly(IReadOnlyList<byte> value, int startIndex)
		{
			return System.BitConverter.ToUInt64(value.ToArrayReadOnly(startIndex, 8), 0);
		}
	}
}

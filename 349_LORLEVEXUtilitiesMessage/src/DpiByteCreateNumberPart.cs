/*
 * Holds one number of a chosen primitive type and converts it to and from bytes. Every typed
 * property reads and writes the same 64-bit field, so the type code fixed at construction decides
 * which view TryGetByteData writes and TryParse fills. Floating values are stored in integer form
 * through the Int32Float and Int64Double helpers.
 */
using System;

namespace LORLEVEX.Utilities.Message
{
	public class DpiByteCreateNumberPart : IDpiByteCreatePart
	{
		/// <summary>
		/// Signed setters sign-extend into this field and getters truncate, so after Int08 = -1 all
		/// bits are set and UInt16 reads 65535.
		/// </summary>
		private ulong m_number;

		/// <summary>
		/// Any type code outside the ten numeric cases makes TryGetByteData and TryParse throw
		/// InvalidOperationException.
		/// </summary>
		private TypeCode m_typeCode;

		public byte UInt08
		{
			get
			{
				return (byte)this.m_number;
			}
			set
			{
				this.m_number = (ulong)value;
			}
		}

		public sbyte Int08
		{
			get
			{
				return (sbyte)this.m_number;
			}
			set
			{
				this.m_number = (ulong)((long)value);
			}
		}

		public ushort UInt16
		{
			get
			{
				return (ushort)this.m_number;
			}
			set
			{
				this.m_number = (ulong)value;
			}
		}

		public short Int16
		{
			get
			{
				return (short)this.m_number;
			}
			set
			{
				this.m_number = (ulong)((long)value);
			}
		}

		public uint UInt32
		{
			get
			{
				return (uint)this.m_number;
			}
			set
			{
				this.m_number = (ulong)value;
			}
		}

		public int Int32
		{
			get
			{
				return (int)this.m_number;
			}
			set
			{
				this.m_number = (ulong)((long)value);
			}
		}

		public ulong UInt64
		{
			get
			{
				return this.m_number;
			}
			set
			{
				this.m_number = value;
			}
		}

		public long Int64
		{
			get
			{
				return (long)this.m_number;
			}
			set
			{
				this.m_number = (ulong)value;
			}
		}

		/// <summary>
		/// The getter passes the low 32 bits through Int32Float; the setter stores the UInt32 it
		/// gives for the float, so the upper 32 bits become zero.
		/// </summary>
		public float Single
		{
			get
			{
				return new Int32Float
				{
					Int32 = this.Int32,
				}.Float;
			}
			set
			{
				this.m_number = new Int32Float
				{
					Float = value
				}.UInt32;
			}
		}

		/// <summary>
		/// Same as Single, but through Int64Double using all 64 bits.
		/// </summary>
		public double Double
		{
			get
			{
				return new Int64Double
				{
					Int64 = this.Int64
				}.Double;
			}
			set
			{
				this.m_number = new Int64Double
				{
					Double = value
				}.UInt64;
			}
		}

		/// <summary>
		/// One-byte types are written directly; wider types use PrimitiveTypeExtensions.GetBytes on
		/// the typed value.
		/// </summary>
		public Response<byte[]> TryGetByteData()
		{
			switch (this.m_typeCode)
			{
			case TypeCode.SByte:
				return new Response<byte[]>(new byte[]
				{
					(byte)this.Int08
				}, DateTime.MinValue);
			case TypeCode.Byte:
				return new Response<byte[]>(new byte[]
				{
					this.UInt08
				}, DateTime.MinValue);
			case TypeCode.Int16:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.Int16), DateTime.MinValue);
			case TypeCode.UInt16:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.UInt16), DateTime.MinValue);
			case TypeCode.Int32:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.Int32), DateTime.MinValue);
			case TypeCode.UInt32:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.UInt32), DateTime.MinValue);
			case TypeCode.Int64:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.Int64), DateTime.MinValue);
			case TypeCode.UInt64:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.UInt64), DateTime.MinValue);
			case TypeCode.Single:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.Single), DateTime.MinValue);
			case TypeCode.Double:
				return new Response<byte[]>(PrimitiveTypeExtensions.GetBytes(this.Double), DateTime.MinValue);
			}
			throw new InvalidOperationException("Should not be able to be here");
		}

		/// <summary>
		/// Checks that the type's byte count is available from startIndex before reading; on a
		/// short buffer the VerifyMinSize result is returned and neither the value nor startIndex
		/// changes. Example: a UInt32 part at startIndex 6 reads bytes 6 to 9 and leaves startIndex
		/// at 10.
		/// </summary>
		public Result TryParse(byte[] data, ref int startIndex)
		{
			int byteCount = 0;
			switch (this.m_typeCode)
			{
			case TypeCode.SByte:
			case TypeCode.Byte:
				byteCount = 1;
				break;
			case TypeCode.Int16:
			case TypeCode.UInt16:
				byteCount = 2;
				break;
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Single:
				byteCount = 4;
				break;
			case TypeCode.Int64:
			case TypeCode.UInt64:
			case TypeCode.Double:
				byteCount = 8;
				break;
			default:
				throw new InvalidOperationException("Should not be able to be here");
			}
			Result result = DpiParsing.VerifyMinSize(data, startIndex, byteCount);
			if (!result.IsSuccess())
			{
				return result;
			}
			switch (this.m_typeCode)
			{
			case TypeCode.SByte:
				this.Int08 = (sbyte)data[startIndex];
				break;
			case TypeCode.Byte:
				this.UInt08 = data[startIndex];
				break;
			case TypeCode.Int16:
				// BitConverter reads in the machine's byte order.
				this.Int16 = BitConverter.ToInt16(data, startIndex);
				break;
			case TypeCode.UInt16:
				this.UInt16 = BitConverter.ToUInt16(data, startIndex);
				break;
			case TypeCode.Int32:
				this.Int32 = BitConverter.ToInt32(data, startIndex);
				break;
			case TypeCode.UInt32:
				this.UInt32 = BitConverter.ToUInt32(data, startIndex);
				break;
			case TypeCode.Int64:
				this.Int64 = BitConverter.ToInt64(data, startIndex);
				break;
			case TypeCode.UInt64:
				this.UInt64 = BitConverter.ToUInt64(data, startIndex);
				break;
			case TypeCode.Single:
				this.Single = BitConverter.ToSingle(data, startIndex);
				break;
			case TypeCode.Double:
				this.Double = BitConverter.ToDouble(data, startIndex);
				break;
			default:
				throw new InvalidOperationException("Should not be able to be here");
			}
			startIndex += byteCount;
			return Result.GetSuccessResult();
		}

		public DpiByteCreateNumberPart(TypeCode typeCode)
		{
			this.m_typeCode = typeCode;
		}
	}
}

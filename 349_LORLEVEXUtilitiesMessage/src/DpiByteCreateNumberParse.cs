using System;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// A data part to parse a number
	/// </summary>
	public class DpiByteCreateNumberParse : IDpiByteCreatePart
	{
		#region Fields

		/// <summary>
		/// Holds one of the typed Action delegates; m_typeCode records which one, so the casts in
		/// TryParse match.
		/// </summary>
		private Delegate m_action;
		private TypeCode m_typeCode;

		#endregion

		#region Public Methods

		/// <summary>
		/// Tries to create the bytes using the given code; currently not implemented since there is no separate
		/// byte list to create the numbers from
		/// </summary>
		/// <returns>always fails</returns>
		public Response<byte[]> TryGetByteData()
		{
			return new Response<byte[]>(new Result("Cannot create bytes"));
		}

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<sbyte> action)
		{
			m_action = action;
			m_typeCode = TypeCode.SByte;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<byte> action)
		{
			m_action = action;
			m_typeCode = TypeCode.Byte;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<short> action)
		{
			m_action = action;
			m_typeCode = TypeCode.Int16;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<ushort> action)
		{
			m_action = action;
			m_typeCode = TypeCode.UInt16;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<int> action)
		{
			m_action = action;
			m_typeCode = TypeCode.Int32;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<uint> action)
		{
			m_action = action;
			m_typeCode = TypeCode.UInt32;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<long> action)
		{
			m_action = action;
			m_typeCode = TypeCode.Int64;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<ulong> action)
		{
			m_action = action;
			m_typeCode = TypeCode.UInt64;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<float> action)
		{
			m_action = action;
			m_typeCode = TypeCode.Single;
		}

		/// <summary>
		/// Initializes a new instance of the DpiByteCreateNumberParse class
		/// </summary>
		/// <param name="action">the callback to call when this part of the message is parsed</param>
		public DpiByteCreateNumberParse(Action<double> action)
		{
			m_action = action;
			m_typeCode = TypeCode.Double;
		}

		/// <summary>
		/// Tries to parse this message part from the given data and update the index
		/// </summary>
		/// <param name="data">the byte array source</param>
		/// <param name="startIndex">
		/// On input: the first byte to look for data at; On return: the next index after this parse
		/// </param>
		/// <returns>result of this attempted parse</returns>
		public Result TryParse(byte[] data, ref int startIndex)
		{
			// The width depends only on the type chosen by the constructor: 1, 2, 4 or 8 bytes.
			int size = 0;
			switch (m_typeCode)
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
					size = 1;
					break;

				case TypeCode.Int16:
				case TypeCode.UInt16:
					size = 2;
					break;

				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Single:
					size = 4;
					break;

				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Double:
					size = 8;
					break;

				default:
					// Reachable only if m_typeCode is set outside the constructors.
					throw new InvalidOperationException("Should not be able to be here");
			}

			// The bounds are checked before any read, so BitConverter never goes past the end of
			// data.
			Result result = DpiParsing.VerifyMinSize(data, startIndex, size);
			if (!result.IsSuccess())
			{
				return result;
			}

			// Values are read in host byte order, which is little-endian on .NET Framework.
			switch (m_typeCode)
			{
				case TypeCode.SByte:
					(m_action as Action<sbyte>).Invoke((sbyte)data[startIndex]);
					break;

				case TypeCode.Byte:
					(m_action as Action<byte>).Invoke(data[startIndex]);
					break;

				case TypeCode.Int16:
					(m_action as Action<short>).Invoke(BitConverter.ToInt16(data, startIndex));
					break;

				case TypeCode.UInt16:
					(m_action as Action<ushort>).Invoke(BitConverter.ToUInt16(data, startIndex));
					break;

				case TypeCode.Int32:
					(m_action as Action<int>).Invoke(BitConverter.ToInt32(data, startIndex));
					break;

				case TypeCode.UInt32:
					(m_action as Action<uint>).Invoke(BitConverter.ToUInt32(data, startIndex));
					break;

				case TypeCode.Int64:
					(m_action as Action<long>).Invoke(BitConverter.ToInt64(data, startIndex));
					break;

				case TypeCode.UInt64:
					(m_action as Action<ulong>).Invoke(BitConverter.ToUInt64(data, startIndex));
					break;

				case TypeCode.Single:
					(m_action as Action<float>).Invoke(BitConverter.ToSingle(data, startIndex));
					break;

				case TypeCode.Double:
					(m_action as Action<double>).Invoke(BitConverter.ToDouble(data, startIndex));
					break;
			}

			// The index advances only after a successful parse; on failure the caller's index is
			// left unchanged.
			startIndex += size;

			return Result.GetSuccessResult();
		}

		#endregion
	}
}

/*
 * Builds DPI byte payloads from ordered parts and hands out the part objects that encode each
 * field. CreateSuccessResponse concatenates each part's bytes behind a three-byte header and stops
 * at the first part that fails. The factory methods only choose the part type and type code, with
 * the parameterless number forms giving a zero value.
 */
using System;
using System.Collections.Generic;

namespace LORLEVEX.Utilities.Message
{
	public static class DpiByteCreate
	{
		/// <summary>
		/// Forwards the params array to the enumerable overload; a call with no parts gives just
		/// the three-byte header.
		/// </summary>
		public static Response<byte[]> CreateSuccessResponse(params IDpiByteCreatePart[] messageParts)
		{
			return DpiByteCreate.CreateSuccessResponse((IEnumerable<IDpiByteCreatePart>)messageParts);
		}

		/// <summary>
		/// Only the first header byte is written: it holds the total size minus one, counting the
		/// two other header bytes and every part byte. Example: one UInt16 part gives 5 bytes with
		/// 4 in the first byte. The value is cast to byte.
		/// </summary>
		public static Response<byte[]> CreateSuccessResponse(IEnumerable<IDpiByteCreatePart> messageParts)
		{
			List<byte> list = new List<byte>();
			list.Add(0);
			list.Add(0);
			list.Add(0);
			foreach (IDpiByteCreatePart item in messageParts)
			{
				Response<byte[]> response = item.TryGetByteData();
				// A failing part ends the build; bytes from earlier parts are dropped and its
				// result is returned without data.
				if (!response.Result.IsSuccess())
				{
					return new Response<byte[]>(response.Result);
				}
				list.AddRange(response.Data);
			}
			list[0] = (byte)(list.Count - 1);
			return new Response<byte[]>(list.ToArray(), DateTime.MinValue);
		}

		/// <summary>
		/// Parameterless number factories start at zero, so they serve both to send zero and as
		/// targets for TryParse.
		/// </summary>
		public static DpiByteCreateNumberPart CreateUInt08()
		{
			return new DpiByteCreateNumberPart(TypeCode.Byte);
		}

		public static DpiByteCreateNumberPart CreateInt08()
		{
			return new DpiByteCreateNumberPart(TypeCode.SByte);
		}

		public static DpiByteCreateNumberPart CreateUInt16()
		{
			return new DpiByteCreateNumberPart(TypeCode.UInt16);
		}

		public static DpiByteCreateNumberPart CreateInt16()
		{
			return new DpiByteCreateNumberPart(TypeCode.Int16);
		}

		public static DpiByteCreateNumberPart CreateUInt32()
		{
			return new DpiByteCreateNumberPart(TypeCode.UInt32);
		}

		public static DpiByteCreateNumberPart CreateInt32()
		{
			return new DpiByteCreateNumberPart(TypeCode.Int32);
		}

		public static DpiByteCreateNumberPart CreateUInt64()
		{
			return new DpiByteCreateNumberPart(TypeCode.UInt64);
		}

		public static DpiByteCreateNumberPart CreateInt64()
		{
			return new DpiByteCreateNumberPart(TypeCode.Int64);
		}

		public static DpiByteCreateNumberPart CreateSingle()
		{
			return new DpiByteCreateNumberPart(TypeCode.Single);
		}

		public static DpiByteCreateNumberPart CreateDouble()
		{
			return new DpiByteCreateNumberPart(TypeCode.Double);
		}

		/// <summary>
		/// Value overloads set the matching typed property, which stores the number in the part's
		/// shared 64-bit field.
		/// </summary>
		public static DpiByteCreateNumberPart CreateUInt08(byte data)
		{
			return new DpiByteCreateNumberPart(TypeCode.Byte)
			{
				UInt08 = data
			};
		}

		public static DpiByteCreateNumberPart CreateInt08(sbyte data)
		{
			return new DpiByteCreateNumberPart(TypeCode.SByte)
			{
				Int08 = data
			};
		}

		public static DpiByteCreateNumberPart CreateUInt16(ushort data)
		{
			return new DpiByteCreateNumberPart(TypeCode.UInt16)
			{
				UInt16 = data
			};
		}

		public static DpiByteCreateNumberPart CreateInt16(short data)
		{
			return new DpiByteCreateNumberPart(TypeCode.Int16)
			{
				Int16 = data
			};
		}

		public static DpiByteCreateNumberPart CreateUInt32(uint data)
		{
			return new DpiByteCreateNumberPart(TypeCode.UInt32)
			{
				UInt32 = data
			};
		}

		public static DpiByteCreateNumberPart CreateInt32(int data)
		{
			return new DpiByteCreateNumberPart(TypeCode.Int32)
			{
				Int32 = data
			};
		}

		public static DpiByteCreateNumberPart CreateUInt64(ulong data)
		{
			return new DpiByteCreateNumberPart(TypeCode.UInt64)
			{
				UInt64 = data
			};
		}

		public static DpiByteCreateNumberPart CreateInt64(long data)
		{
			return new DpiByteCreateNumberPart(TypeCode.Int64)
			{
				Int64 = data
			};
		}

		public static DpiByteCreateNumberPart CreateSingle(float data)
		{
			return new DpiByteCreateNumberPart(TypeCode.Single)
			{
				Single = data
			};
		}

		public static DpiByteCreateNumberPart CreateDouble(double data)
		{
			return new DpiByteCreateNumberPart(TypeCode.Double)
			{
				Double = data
			};
		}

		/// <summary>
		/// Callback overloads build DpiByteCreateNumberParse parts rather than number parts.
		/// </summary>
		public static DpiByteCreateNumberParse CreateUInt08(Action<byte> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateInt08(Action<sbyte> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateUInt16(Action<ushort> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateInt16(Action<short> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateUInt32(Action<uint> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateInt32(Action<int> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateUInt64(Action<ulong> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateInt64(Action<long> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateSingle(Action<float> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateNumberParse CreateDouble(Action<double> action)
		{
			return new DpiByteCreateNumberParse(action);
		}

		public static DpiByteCreateStringPart CreateString(string data)
		{
			return new DpiByteCreateStringPart(data);
		}

		/// <summary>
		/// Gives an empty string of fixed width, which TryGetByteData sends as that many spaces and
		/// TryParse fills from exactly that many bytes.
		/// </summary>
		public static DpiByteCreateStringPart CreateString(byte length)
		{
			return new DpiByteCreateStringPart(length);
		}

		/// <summary>
		/// StringN parts leave encoding and length to DpiParsing, unlike the fixed-width parts from
		/// CreateString.
		/// </summary>
		public static DpiByteCreateStringNPart CreateStringN(string data)
		{
			return new DpiByteCreateStringNPart(data);
		}
	}
}
